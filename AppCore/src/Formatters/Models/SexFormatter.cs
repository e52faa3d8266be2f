/*
 * Writes Sex values as their Int32 number in MessagePack and reads them back with a plain cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class SexFormatter : IMessagePackFormatter<global::Models.Sex>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Sex value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.Sex Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named Sex member.
            return (global::Models.Sex)reader.ReadInt32();
        }
    }
}
