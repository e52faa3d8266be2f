/*
 * Writes DivisionRankType values as their Int32 number in MessagePack and reads them back with a
 * plain cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class DivisionRankTypeFormatter : IMessagePackFormatter<global::Models.DivisionRankType>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.DivisionRankType value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.DivisionRankType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named DivisionRankType member.
            return (global::Models.DivisionRankType)reader.ReadInt32();
        }
    }
}
