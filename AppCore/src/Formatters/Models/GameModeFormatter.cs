/*
 * Writes GameMode values as their Int32 number in MessagePack and reads them back with a plain
 * cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class GameModeFormatter : IMessagePackFormatter<global::Models.GameMode>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.GameMode value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.GameMode Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named GameMode member.
            return (global::Models.GameMode)reader.ReadInt32();
        }
    }
}
