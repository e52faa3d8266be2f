/*
 * Converts a SyncListTestMsg to and from a one-element MessagePack array whose only slot holds the
 * Materials list. A null message is written as nil, and nil reads back as null. The list's own
 * encoding comes from the formatter the options' resolver returns for SyncList of Material.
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
    public sealed class SyncListTestMsgFormatter : IMessagePackFormatter<global::Models.SyncListTestMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.SyncListTestMsg value, MessagePackSerializerOptions options)
        {
            if (value == null) { writer.WriteNil(); return; }

            var formatterResolver = options.Resolver;
            // The header count must equal the number of values written after it, because the
            // reader uses it to decide how many slots to consume.
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<global::Common.SyncList<global::Models.Material>>().Serialize(ref writer, value.Materials, options);
        }

        public global::Models.SyncListTestMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) { return null; }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Materials__ = default(global::Common.SyncList<global::Models.Material>);

            // Slots are matched by position. Index 0 is Materials and later slots are skipped, so
            // an empty array leaves Materials null.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // GetFormatterWithVerify throws if the resolver has no formatter for
                        // SyncList of Material.
                        __Materials__ = formatterResolver.GetFormatterWithVerify<global::Common.SyncList<global::Models.Material>>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The message is created once the array has been fully read, and Materials is null if
            // slot 0 was absent.
            var ____result = new global::Models.SyncListTestMsg();
            ____result.Materials = __Materials__;
            return ____result;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
