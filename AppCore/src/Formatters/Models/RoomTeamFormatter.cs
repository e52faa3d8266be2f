/*
 * Encodes a RoomTeam as a three-element MessagePack array of Index, Union and Members and decodes
 * it back, turning null into nil and nil into null. Members is a RoomMember array handled through
 * the resolver, so each member's layout comes from the RoomMember formatter it provides.
 */
namespace AppCore.Formatters.Models
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class RoomTeamFormatter : IMessagePackFormatter<global::Models.RoomTeam>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.RoomTeam value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.Index);
            writer.Write(value.Union);
            // Members is written as given; its length is not checked against anything in the team.
            formatterResolver.GetFormatterWithVerify<global::Models.RoomMember[]>().Serialize(ref writer, value.Members, options);
        }
        
        public global::Models.RoomTeam Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            var formatterResolver = options.Resolver;
            var __count__ = reader.ReadArrayHeader();
            var __Index__ = default(int);
            var __Union__ = default(int);
            var __Members__ = default(global::Models.RoomMember[]);
            // Example: with two elements, 1 and 3, Index becomes 1, Union becomes 3 and Members
            // stays null.
            for (int i = 0; i < __count__; i++)
            {
                switch (i)
                {
                    case 0:
                        __Index__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 2:
                        __Members__ = formatterResolver.GetFormatterWithVerify<global::Models.RoomMember[]>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.RoomTeam();
            ____result.Index = __Index__;
            ____result.Union = __Union__;
            ____result.Members = __Members__;
            return ____result;
        }
    }
}
