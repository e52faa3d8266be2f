/*
 * Writes RoomMemberState values as their Int32 number in MessagePack and reads them back with a
 * plain cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class RoomMemberStateFormatter : IMessagePackFormatter<global::Models.RoomMemberState>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.RoomMemberState value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.RoomMemberState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named RoomMemberState member.
            return (global::Models.RoomMemberState)reader.ReadInt32();
        }
    }
}
