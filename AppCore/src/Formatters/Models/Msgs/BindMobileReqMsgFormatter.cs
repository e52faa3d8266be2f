/*
 * Converts BindMobileReqMsg to and from a four-element MessagePack array holding NationCode,
 * Mobile, Password and AuthCode in that order, each through the resolver's string formatter. A
 * field is identified only by its position, so Serialize's write order and Deserialize's case
 * numbers must change together. Deserialize reads the array header, fills one local per slot, and
 * then builds the message; a nil input raises InvalidOperationException instead of yielding null.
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
    public sealed class BindMobileReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.BindMobileReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.BindMobileReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The 4 must match the four writes below. A new field needs a higher count and a write
            // appended at the end, so existing indices keep their meaning for older readers.
            writer.WriteArrayHeader(4);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NationCode, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Mobile, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Password, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.AuthCode, options);
        }

        public global::Models.Msgs.BindMobileReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil where the message should be is treated as an error, so callers never get a
            // null BindMobileReqMsg back from this formatter.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // The length comes from the input and may differ from 4. Fields past the end of a
            // short array keep their defaults, and extra slots are skipped.
            var length = reader.ReadArrayHeader();
            var __NationCode__ = default(string);
            var __Mobile__ = default(string);
            var __Password__ = default(string);
            var __AuthCode__ = default(string);

            // Worked case: a two-element array fills NationCode and Mobile and leaves Password and
            // AuthCode null. A five-element array fills all four and skips slot 4.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __NationCode__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __Mobile__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __Password__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __AuthCode__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Skip consumes one whole value, nested arrays or maps included, so the
                        // next slot starts at the right place.
                        reader.Skip();
                        break;
                }
            }

            // Assignment happens after the loop, so a field absent from the input keeps the
            // default of its local rather than any initializer the message type may have.
            var ____result = new global::Models.Msgs.BindMobileReqMsg();
            ____result.NationCode = __NationCode__;
            ____result.Mobile = __Mobile__;
            ____result.Password = __Password__;
            ____result.AuthCode = __AuthCode__;
            return ____result;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
