/*
 * Writes PropsModeOption values as their Int32 number in MessagePack and reads them back with a
 * plain cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class PropsModeOptionFormatter : IMessagePackFormatter<global::Models.PropsModeOption>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.PropsModeOption value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.PropsModeOption Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named PropsModeOption member.
            return (global::Models.PropsModeOption)reader.ReadInt32();
        }
    }
}
