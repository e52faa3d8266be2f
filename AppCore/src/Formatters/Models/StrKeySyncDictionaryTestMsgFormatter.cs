/*
 * Converts a StrKeySyncDictionaryTestMsg to and from a one-element MessagePack array whose only
 * slot holds the Materials dictionary. A null message is written as nil, and nil reads back as
 * null. The dictionary's own wire layout comes from whatever formatter the options' resolver
 * supplies for StrKeySyncDictionary of Material.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models
{
    public sealed class StrKeySyncDictionaryTestMsgFormatter : IMessagePackFormatter<global::Models.StrKeySyncDictionaryTestMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.StrKeySyncDictionaryTestMsg value, MessagePackSerializerOptions options)
        {
            if (value == null) { writer.WriteNil(); return; }

            var formatterResolver = options.Resolver;
            // The header count must equal the number of values written after it, because the
            // reader uses it to decide how many slots to consume.
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<global::Common.StrKeySyncDictionary<global::Models.Material>>().Serialize(ref writer, value.Materials, options);
        }

        public global::Models.StrKeySyncDictionaryTestMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) { return null; }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Materials__ = default(global::Common.StrKeySyncDictionary<global::Models.Material>);

            // Slots are matched by position. Index 0 is Materials and any later slot is skipped.
            // An empty array leaves Materials null.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // GetFormatterWithVerify throws if the resolver has no formatter for this
                        // dictionary type, so that formatter must be registered for both
                        // directions.
                        __Materials__ = formatterResolver.GetFormatterWithVerify<global::Common.StrKeySyncDictionary<global::Models.Material>>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The message is built only after the whole array is consumed, so the reader ends up
            // past this value.
            var ____result = new global::Models.StrKeySyncDictionaryTestMsg();
            ____result.Materials = __Materials__;
            return ____result;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
