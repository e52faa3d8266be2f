/*
 * Converts RebindMobileRspMsg to and from a two-element MessagePack array: ErrorCode as an integer
 * in slot 0 and Account through the resolver's string formatter in slot 1. Deserialize throws on
 * nil, matches slots by index, skips extra slots and leaves missing ones at their defaults.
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
    public sealed class RebindMobileRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.RebindMobileRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.RebindMobileRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The count of 2 and the write order are the positions the Deserialize switch expects.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Account, options);
        }

        public global::Models.Msgs.RebindMobileRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // Worked case: a one-element array sets ErrorCode and leaves Account null. A
            // three-element array reads both fields and skips slot 2.
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __Account__ = default(string);

            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // ReadInt32 throws if the stored integer falls outside the int range.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Account__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Skip consumes one whole value, so an unknown slot does not shift later
                        // reads.
                        reader.Skip();
                        break;
                }
            }

            // The message is assembled after the loop, so absent fields keep the defaults of their
            // locals.
            var ____result = new global::Models.Msgs.RebindMobileRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.Account = __Account__;
            return ____result;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
