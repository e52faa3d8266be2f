/*
 * Writes ChatType values as their Int32 number in MessagePack and reads them back with a plain
 * cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class ChatTypeFormatter : IMessagePackFormatter<global::Models.ChatType>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.ChatType value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.ChatType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named ChatType member.
            return (global::Models.ChatType)reader.ReadInt32();
        }
    }
}
