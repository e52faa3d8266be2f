/*
 * Converts RoomRejectInviteInfo to and from a three-element MessagePack array: UserId as an int,
 * NickName through the resolver's string formatter, and RoomId as a long. A null value is written
 * as nil, and nil reads back as null. Deserialize matches slots by index, skips extras and leaves
 * absent fields at their defaults.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models
{
    public sealed class RoomRejectInviteInfoFormatter : IMessagePackFormatter<global::Models.RoomRejectInviteInfo>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.RoomRejectInviteInfo value, MessagePackSerializerOptions options)
        {
            // Null becomes a single nil token, which the TryReadNil check in Deserialize turns
            // back into null.
            if (value == null) { writer.WriteNil(); return; }

            var formatterResolver = options.Resolver;
            // Three slots, whose order must match the case numbers in Deserialize.
            writer.WriteArrayHeader(3);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            writer.Write(value.RoomId);
        }

        public global::Models.RoomRejectInviteInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) { return null; }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __UserId__ = default(int);
            var __NickName__ = default(string);
            var __RoomId__ = default(long);

            // Worked case: a two-element array fills UserId and NickName and leaves RoomId 0. A
            // four-element array skips slot 3.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __NickName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        // RoomId was written as a long, so it is read with ReadInt64. ReadInt32
                        // would throw for values beyond the int range.
                        __RoomId__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The instance is built after the loop, once every slot has been consumed.
            var ____result = new global::Models.RoomRejectInviteInfo();
            ____result.UserId = __UserId__;
            ____result.NickName = __NickName__;
            ____result.RoomId = __RoomId__;
            return ____result;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
