/*
 * Converts an UpdateTokenReqMsg, which carries no serialized properties, to and from an empty
 * MessagePack array.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    using global::System;
    using global::MessagePack;


    public sealed class UpdateTokenReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.UpdateTokenReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.UpdateTokenReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // An empty array header is the entire encoding, so the message takes a single byte.
            writer.WriteArrayHeader(0);
        }

        public global::Models.Msgs.UpdateTokenReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // A nil token still throws InvalidOperationException instead of returning null.
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // Any array length is accepted, and every element is skipped because no index maps to
            // a property.
            var length = reader.ReadArrayHeader();

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The result comes from the parameterless constructor, with nothing taken from the
            // input.
            var ____result = new global::Models.Msgs.UpdateTokenReqMsg();
            return ____result;
        }
    }


}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
