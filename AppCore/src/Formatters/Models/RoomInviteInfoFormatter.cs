/*
 * Converts RoomInviteInfo to and from a six-element MessagePack array: UserId, NickName, RoomId,
 * MapName, Union and Index, in that order. A null value is written as nil, and Deserialize maps
 * nil back to null, so nulls survive a round trip. Strings go through the resolver's string
 * formatter, and the numbers are written directly. RoomId is the only 64-bit slot, so it alone is
 * read with ReadInt64.
 */
using Models;
using System;
using MessagePack;
using MessagePack.Formatters;

#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models
{
    public sealed class RoomInviteInfoFormatter : IMessagePackFormatter<global::Models.RoomInviteInfo>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.RoomInviteInfo value, MessagePackSerializerOptions options)
        {
            // Null is encoded as a single nil token in place of the array, and Deserialize checks
            // for that first.
            if (value == null) { writer.WriteNil(); return; }

            var formatterResolver = options.Resolver;
            // Six slots. The count and the write order below are the positions Deserialize's
            // switch relies on.
            writer.WriteArrayHeader(6);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            // RoomId is written as a long and must be read back with ReadInt64, as in case 2
            // below.
            writer.Write(value.RoomId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MapName, options);
            writer.Write(value.Union);
            writer.Write(value.Index);
        }

        public global::Models.RoomInviteInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) { return null; }

            var formatterResolver = options.Resolver;
            // The length comes from the input and may be shorter or longer than 6.
            var length = reader.ReadArrayHeader();
            var __UserId__ = default(int);
            var __NickName__ = default(string);
            var __RoomId__ = default(long);
            var __MapName__ = default(string);
            var __Union__ = default(int);
            var __Index__ = default(int);

            // Worked case: a four-element array fills UserId, NickName, RoomId and MapName, and
            // leaves Union and Index at 0. A seven-element array skips slot 6.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // ReadInt32 throws if the stored integer does not fit in an int, and the
                        // same applies to Union and Index.
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __NickName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __RoomId__ = reader.ReadInt64();
                        break;
                    case 3:
                        __MapName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 5:
                        __Index__ = reader.ReadInt32();
                        break;
                    default:
                        // Skip consumes one whole value, so later slots stay aligned.
                        reader.Skip();
                        break;
                }
            }

            // Fields are copied onto a new instance after the loop, so missing ones keep the
            // defaults of their locals.
            var ____result = new global::Models.RoomInviteInfo();
            ____result.UserId = __UserId__;
            ____result.NickName = __NickName__;
            ____result.RoomId = __RoomId__;
            ____result.MapName = __MapName__;
            ____result.Union = __Union__;
            ____result.Index = __Index__;
            return ____result;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
