/*
 * Writes FriendRelationState values as their Int32 number in MessagePack and reads them back with
 * a plain cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class FriendRelationStateFormatter : IMessagePackFormatter<global::Models.FriendRelationState>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FriendRelationState value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.FriendRelationState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named FriendRelationState member.
            return (global::Models.FriendRelationState)reader.ReadInt32();
        }
    }
}
