/*
 * Converts a NotifyStalemateMsg to and from a one-element MessagePack array holding the integer
 * Union.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    using global::System;
    using global::MessagePack;


    public sealed class NotifyStalemateMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyStalemateMsg>
    {

        /// <summary>
        /// value must be non-null, since Union is read from it directly.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyStalemateMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.Union);
        }

        public global::Models.Msgs.NotifyStalemateMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil token instead of an array is rejected with InvalidOperationException.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Union stays 0 if the array is empty.
            var __Union__ = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 fails on an integer outside the int range.
                        __Union__ = reader.ReadInt32();
                        break;
                    default:
                        // Elements past index 0 are skipped, so longer arrays still decode.
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyStalemateMsg();
            ____result.Union = __Union__;
            return ____result;
        }
    }


}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
