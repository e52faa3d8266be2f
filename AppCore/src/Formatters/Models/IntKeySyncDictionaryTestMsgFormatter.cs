/*
 * Converts an IntKeySyncDictionaryTestMsg to and from a one-element MessagePack array whose only
 * slot holds the Materials dictionary. A null message is written as nil, and Deserialize turns nil
 * back into null, so null survives a round trip. The dictionary's own wire layout comes from
 * whatever formatter the options' resolver supplies for IntKeySyncDictionary of Material.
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
    public sealed class IntKeySyncDictionaryTestMsgFormatter : IMessagePackFormatter<global::Models.IntKeySyncDictionaryTestMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.IntKeySyncDictionaryTestMsg value, MessagePackSerializerOptions options)
        {
            if (value == null) { writer.WriteNil(); return; }

            var formatterResolver = options.Resolver;
            // The header count must equal the number of values written after it, because the
            // reader uses it to decide how many slots to consume.
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<global::Common.IntKeySyncDictionary<global::Models.Material>>().Serialize(ref writer, value.Materials, options);
        }

        public global::Models.IntKeySyncDictionaryTestMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) { return null; }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Materials__ = default(global::Common.IntKeySyncDictionary<global::Models.Material>);

            // Slots are matched by position. Index 0 is Materials and any later slot is skipped,
            // so a longer array from a newer writer still reads. An empty array leaves Materials
            // null.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __Materials__ = formatterResolver.GetFormatterWithVerify<global::Common.IntKeySyncDictionary<global::Models.Material>>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The message is built only after the whole array is consumed, so the reader is left
            // positioned after this value.
            var ____result = new global::Models.IntKeySyncDictionaryTestMsg();
            ____result.Materials = __Materials__;
            return ____result;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
