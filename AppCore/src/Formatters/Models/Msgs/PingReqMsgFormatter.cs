/*
 * Converts PingReqMsg to and from a one-element MessagePack array holding Timestamp as an integer.
 * Deserialize throws on nil, reads slot 0 with ReadInt64 and skips any further slots. An empty
 * array therefore yields a Timestamp of 0.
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
    public sealed class PingReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.PingReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.PingReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The single slot must stay at index 0, because Deserialize picks Timestamp out by
            // that position.
            writer.WriteArrayHeader(1);
            writer.Write(value.Timestamp);
        }

        public global::Models.Msgs.PingReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Timestamp__ = default(long);

            // Worked case: with a header of 2, slot 0 fills Timestamp and slot 1 is skipped. With
            // a header of 0, the loop never runs.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // Any MessagePack integer that fits in a long is accepted whatever width
                        // it was written in. A stored 1500 comes back as 1500.
                        __Timestamp__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Timestamp keeps 0 when the input array had no slot 0.
            var ____result = new global::Models.Msgs.PingReqMsg();
            ____result.Timestamp = __Timestamp__;
            return ____result;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
