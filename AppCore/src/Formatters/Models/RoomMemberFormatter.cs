/*
 * Converts a RoomMember to a five-element MessagePack array of Index, UserId, Info, IsOwner and
 * State and back, with null mapped to nil in both directions. Info, a PlayerInfo, and State, a
 * RoomMemberState, are encoded by the formatters the resolver returns for those types. The other
 * three values are written directly.
 */
namespace AppCore.Formatters.Models
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class RoomMemberFormatter : IMessagePackFormatter<global::Models.RoomMember>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.RoomMember value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(5);
            writer.Write(value.Index);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.Info, options);
            // IsOwner is the only boolean and is read back with ReadBoolean at index 3.
            writer.Write(value.IsOwner);
            formatterResolver.GetFormatterWithVerify<global::Models.RoomMemberState>().Serialize(ref writer, value.State, options);
        }
        
        public global::Models.RoomMember Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil becomes a null RoomMember, matching the nil written for a null value in
            // Serialize.
            if (reader.TryReadNil())
            {
                return null;
            }
            var formatterResolver = options.Resolver;
            var __count__ = reader.ReadArrayHeader();
            var __Index__ = default(int);
            var __UserId__ = default(int);
            var __Info__ = default(global::Models.PlayerInfo);
            var __IsOwner__ = default(bool);
            var __State__ = default(global::Models.RoomMemberState);
            // With a three-element array, Index, UserId and Info are filled, IsOwner stays false
            // and State stays at its default value.
            for (int i = 0; i < __count__; i++)
            {
                switch (i)
                {
                    case 0:
                        __Index__ = reader.ReadInt32();
                        break;
                    case 1:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __Info__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __IsOwner__ = reader.ReadBoolean();
                        break;
                    case 4:
                        __State__ = formatterResolver.GetFormatterWithVerify<global::Models.RoomMemberState>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The member is built only after every element has been consumed, so the reader
            // already sits at the next value when this returns.
            var ____result = new global::Models.RoomMember();
            ____result.Index = __Index__;
            ____result.UserId = __UserId__;
            ____result.Info = __Info__;
            ____result.IsOwner = __IsOwner__;
            ____result.State = __State__;
            return ____result;
        }
    }
}
