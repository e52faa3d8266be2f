/*
 * Writes ScoreRankType values as their Int32 number in MessagePack and reads them back with a
 * plain cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class ScoreRankTypeFormatter : IMessagePackFormatter<global::Models.ScoreRankType>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.ScoreRankType value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.ScoreRankType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named ScoreRankType member.
            return (global::Models.ScoreRankType)reader.ReadInt32();
        }
    }
}
