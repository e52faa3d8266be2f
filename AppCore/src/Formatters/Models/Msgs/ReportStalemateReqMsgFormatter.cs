/*
 * Converts a ReportStalemateReqMsg to and from a one-element MessagePack array holding the integer
 * Union. Its layout is the same as the stalemate notification.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    using global::System;
    using global::MessagePack;


    public sealed class ReportStalemateReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ReportStalemateReqMsg>
    {

        /// <summary>
        /// value must be non-null. Union is written compactly, so 2 takes one byte.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.ReportStalemateReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.Union);
        }

        public global::Models.Msgs.ReportStalemateReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil token in place of the array is consumed and then rejected.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // An empty array leaves Union at 0.
            var __Union__ = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // This read fails if the stored integer does not fit in an int.
                        __Union__ = reader.ReadInt32();
                        break;
                    default:
                        // Surplus elements are skipped.
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.ReportStalemateReqMsg();
            ____result.Union = __Union__;
            return ____result;
        }
    }


}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
