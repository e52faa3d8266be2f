/*
 * Converts an EnterGameReqMsg to and from a one-element MessagePack array that holds ServerName at
 * index 0. The string's own encoding comes from whichever string formatter the options' resolver
 * supplies.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    using global::System;
    using global::MessagePack;


    public sealed class EnterGameReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.EnterGameReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.EnterGameReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The string formatter writes a null ServerName as nil, and it reads back as null.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.ServerName, options);
        }

        public global::Models.Msgs.EnterGameReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil where the array should be throws instead of yielding a null message.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // An empty array leaves ServerName null. Elements beyond index 0 are skipped, so
            // longer arrays still decode.
            var length = reader.ReadArrayHeader();
            var __ServerName__ = default(System.String);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ServerName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.EnterGameReqMsg();
            ____result.ServerName = __ServerName__;
            return ____result;
        }
    }


}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
