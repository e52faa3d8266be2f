/*
 * Converts RegistReqMsg to and from a six-element MessagePack array: PlatformId, Account,
 * Password, AuthCode, Device and SharerId, in that order. The two ints are written and read
 * directly as integers, and the four strings go through the resolver's string formatter.
 * Deserialize throws on a nil input, fills locals by slot index and then builds the message, so a
 * short array leaves later fields at their defaults and a long one has its extra slots skipped.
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
    public sealed class RegistReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.RegistReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.RegistReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Six slots. The count and the write order must stay in step with the case numbers in
            // Deserialize.
            writer.WriteArrayHeader(6);
            writer.Write(value.PlatformId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Account, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Password, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.AuthCode, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Device, options);
            // SharerId is the last slot, at index 5, and Deserialize reads it back with ReadInt32.
            writer.Write(value.SharerId);
        }

        public global::Models.Msgs.RegistReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // The header count comes from the input and is not checked against 6.
            var length = reader.ReadArrayHeader();
            var __PlatformId__ = default(int);
            var __Account__ = default(string);
            var __Password__ = default(string);
            var __AuthCode__ = default(string);
            var __Device__ = default(string);
            var __SharerId__ = default(int);

            // Worked case: a three-element array fills PlatformId, Account and Password, and
            // leaves AuthCode and Device null and SharerId 0. A seven-element array reads all six
            // fields and skips slot 6.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // ReadInt32 throws if the stored integer does not fit in an int, and the
                        // same applies to SharerId.
                        __PlatformId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Account__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __Password__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __AuthCode__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __Device__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 5:
                        __SharerId__ = reader.ReadInt32();
                        break;
                    default:
                        // Skip consumes one whole value, nested ones included, so reading stays
                        // aligned.
                        reader.Skip();
                        break;
                }
            }

            // The fields are copied onto a new instance only once the array has been fully
            // consumed.
            var ____result = new global::Models.Msgs.RegistReqMsg();
            ____result.PlatformId = __PlatformId__;
            ____result.Account = __Account__;
            ____result.Password = __Password__;
            ____result.AuthCode = __AuthCode__;
            ____result.Device = __Device__;
            ____result.SharerId = __SharerId__;
            return ____result;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
