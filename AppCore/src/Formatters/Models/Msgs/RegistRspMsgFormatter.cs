/*
 * Converts RegistRspMsg to and from a one-element MessagePack array holding ErrorCode as an
 * integer. Deserialize throws on nil, reads slot 0 with ReadInt32 and skips any further slots. An
 * empty array therefore gives an ErrorCode of 0.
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
    public sealed class RegistRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.RegistRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.RegistRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The one slot must stay at index 0, because Deserialize finds ErrorCode by that
            // position.
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public global::Models.Msgs.RegistRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);

            // Worked case: with a header of 3, slot 0 fills ErrorCode and slots 1 and 2 are
            // skipped.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // ReadInt32 throws if the stored integer does not fit in an int.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // ErrorCode stays 0 when the input had no slot 0.
            var ____result = new global::Models.Msgs.RegistRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
