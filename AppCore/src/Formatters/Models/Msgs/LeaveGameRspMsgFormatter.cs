/*
 * Converts a LeaveGameRspMsg to and from a one-element MessagePack array holding the integer
 * ErrorCode.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    using global::System;
    using global::MessagePack;


    public sealed class LeaveGameRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.LeaveGameRspMsg>
    {

        /// <summary>
        /// value must be non-null, since ErrorCode is read from it directly.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.LeaveGameRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public global::Models.Msgs.LeaveGameRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil input throws rather than returning a null message.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // An empty array leaves ErrorCode at 0. Extra elements are skipped.
            var __ErrorCode__ = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 fails if the stored integer is outside the int range.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.LeaveGameRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }


}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
