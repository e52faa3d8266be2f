/*
 * Writes FriendState values as their Int32 number in MessagePack and reads them back with a plain
 * cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class FriendStateFormatter : IMessagePackFormatter<global::Models.FriendState>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FriendState value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.FriendState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named FriendState member.
            return (global::Models.FriendState)reader.ReadInt32();
        }
    }
}
