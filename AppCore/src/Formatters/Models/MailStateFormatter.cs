/*
 * Writes MailState values as their Int32 number in MessagePack and reads them back with a plain
 * cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class MailStateFormatter : IMessagePackFormatter<global::Models.MailState>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.MailState value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.MailState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named MailState member.
            return (global::Models.MailState)reader.ReadInt32();
        }
    }
}
