/*
 * Writes DropType values as their Int32 number in MessagePack and reads them back with a plain
 * cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class DropTypeFormatter : IMessagePackFormatter<global::Models.DropType>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.DropType value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.DropType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named DropType member.
            return (global::Models.DropType)reader.ReadInt32();
        }
    }
}
