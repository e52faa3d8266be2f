/*
 * Converts BindMobileRspMsg to and from a three-element MessagePack array: ErrorCode as an
 * integer, Account through the resolver's string formatter, and IsGuest as a boolean. Deserialize
 * matches slots by index, skips extra slots and leaves missing ones at their defaults. It throws
 * on a nil input rather than returning null.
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
    public sealed class BindMobileRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.BindMobileRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.BindMobileRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The count of 3 and the write order form the contract with the switch in Deserialize,
            // so changing one means changing the other.
            writer.WriteArrayHeader(3);
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Account, options);
            writer.Write(value.IsGuest);
        }

        public global::Models.Msgs.BindMobileRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __Account__ = default(string);
            var __IsGuest__ = default(bool);

            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // ReadInt32 accepts any MessagePack integer encoding but throws if the
                        // stored value does not fit in an int.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Account__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        // ReadBoolean expects a true or false token, so any other type at slot 2
                        // makes the read throw.
                        __IsGuest__ = reader.ReadBoolean();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // A short array leaves later fields at their defaults. For example, a one-element
            // array gives Account null and IsGuest false.
            var ____result = new global::Models.Msgs.BindMobileRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.Account = __Account__;
            ____result.IsGuest = __IsGuest__;
            return ____result;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
