/*
 * Writes MissionState values as their Int32 number in MessagePack and reads them back with a plain
 * cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class MissionStateFormatter : IMessagePackFormatter<global::Models.MissionState>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.MissionState value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.MissionState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named MissionState member.
            return (global::Models.MissionState)reader.ReadInt32();
        }
    }
}
