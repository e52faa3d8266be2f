/*
 * Writes FriendRelation values as their Int32 number in MessagePack and reads them back with a
 * plain cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class FriendRelationFormatter : IMessagePackFormatter<global::Models.FriendRelation>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FriendRelation value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.FriendRelation Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named FriendRelation member.
            return (global::Models.FriendRelation)reader.ReadInt32();
        }
    }
}
