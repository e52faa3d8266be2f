/*
 * Converts LoginRspMsg to and from a seven-element MessagePack array: ErrorCode, ServerTimestamp,
 * IsGuest, Token, IsRealName, Age and AntiAddictionRemainingTime, in that order. Only Token goes
 * through the resolver's string formatter. The other slots use the writer's and reader's primitive
 * calls, so each long slot must be read with ReadInt64 and each int slot with ReadInt32 to keep
 * its full range. Deserialize throws on a nil input and leaves any slot missing from a short array
 * at its default.
 */
using Models.Msgs;
using System;
using MessagePack;
using MessagePack.Formatters;

#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class LoginRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.LoginRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.LoginRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Seven slots. The count and the order of the writes below must stay in step with the
            // case numbers in Deserialize.
            writer.WriteArrayHeader(7);
            writer.Write(value.ErrorCode);
            // Write(long) emits the smallest MessagePack integer form that holds the value. A
            // small timestamp therefore takes few bytes, and ReadInt64 still reads it back
            // unchanged.
            writer.Write(value.ServerTimestamp);
            writer.Write(value.IsGuest);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Token, options);
            writer.Write(value.IsRealName);
            writer.Write(value.Age);
            writer.Write(value.AntiAddictionRemainingTime);
        }

        public global::Models.Msgs.LoginRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __ServerTimestamp__ = default(long);
            var __IsGuest__ = default(bool);
            var __Token__ = default(string);
            var __IsRealName__ = default(bool);
            var __Age__ = default(int);
            var __AntiAddictionRemainingTime__ = default(long);

            // Worked case: a four-element array fills ErrorCode, ServerTimestamp, IsGuest and
            // Token, and leaves IsRealName false, Age 0 and AntiAddictionRemainingTime 0.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The value is read as a long to match the writer. Reading it as an int
                        // would throw once the value exceeds the int range.
                        __ServerTimestamp__ = reader.ReadInt64();
                        break;
                    case 2:
                        __IsGuest__ = reader.ReadBoolean();
                        break;
                    case 3:
                        __Token__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __IsRealName__ = reader.ReadBoolean();
                        break;
                    case 5:
                        // ReadInt32 throws if the stored integer does not fit in an int.
                        __Age__ = reader.ReadInt32();
                        break;
                    case 6:
                        // The value is read as a long, matching the 64-bit ServerTimestamp slot.
                        __AntiAddictionRemainingTime__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Fields are copied onto a new instance only after the whole array is consumed.
            var ____result = new global::Models.Msgs.LoginRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.ServerTimestamp = __ServerTimestamp__;
            ____result.IsGuest = __IsGuest__;
            ____result.Token = __Token__;
            ____result.IsRealName = __IsRealName__;
            ____result.Age = __Age__;
            ____result.AntiAddictionRemainingTime = __AntiAddictionRemainingTime__;
            return ____result;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
