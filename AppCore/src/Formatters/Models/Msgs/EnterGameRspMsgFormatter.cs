/*
 * Converts an EnterGameRspMsg to and from a two-element MessagePack array, with ErrorCode as an
 * integer at index 0 and Player at index 1. Player is handed to the resolver's formatter for that
 * type, so its inner layout is defined there and this formatter fixes only its position.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    using global::System;
    using global::MessagePack;


    public sealed class EnterGameRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.EnterGameRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.EnterGameRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // GetFormatterWithVerify fails if the resolver has no formatter for Player. How a null
            // Player is written depends on that formatter.
            formatterResolver.GetFormatterWithVerify<global::Models.Player>().Serialize(ref writer, value.Player, options);
        }

        public global::Models.Msgs.EnterGameRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // A one-element array sets ErrorCode and leaves Player null. Anything past index 1 is
            // skipped.
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __Player__ = default(global::Models.Player);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The nested formatter must consume exactly one element, so that the loop
                        // index stays aligned with the array.
                        __Player__ = formatterResolver.GetFormatterWithVerify<global::Models.Player>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.EnterGameRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.Player = __Player__;
            return ____result;
        }
    }


}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
