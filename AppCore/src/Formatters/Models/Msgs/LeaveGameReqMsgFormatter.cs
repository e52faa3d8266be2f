/*
 * Converts a LeaveGameReqMsg to and from a one-element MessagePack array with ServerName at index
 * 0. The string is encoded by the string formatter the resolver supplies. The layout is the same
 * as the enter-game request.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    using global::System;
    using global::MessagePack;


    public sealed class LeaveGameReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.LeaveGameReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.LeaveGameReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // A null ServerName is written as nil by the string formatter and comes back as null.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.ServerName, options);
        }

        public global::Models.Msgs.LeaveGameReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil in place of the array is rejected with InvalidOperationException.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // With an empty array ServerName stays null. Any elements past the first are skipped.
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

            var ____result = new global::Models.Msgs.LeaveGameReqMsg();
            ____result.ServerName = __ServerName__;
            return ____result;
        }
    }


}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
