/*
 * Writes PlayerType values as their Int32 number in MessagePack and reads them back with a plain
 * cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class PlayerTypeFormatter : IMessagePackFormatter<global::Models.PlayerType>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.PlayerType value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.PlayerType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named PlayerType member.
            return (global::Models.PlayerType)reader.ReadInt32();
        }
    }
}
