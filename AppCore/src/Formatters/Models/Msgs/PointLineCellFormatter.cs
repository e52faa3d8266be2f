/*
 * Converts a PointLineCell to and from a two-element MessagePack array with Point at index 0 and
 * Cell at index 1. Each value is delegated to the resolver's formatter for LinePoint or LineCell.
 * This formatter defines only the order of the two values and how short or long arrays are
 * handled.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    using global::System;
    using global::MessagePack;


    public sealed class PointLineCellFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.PointLineCell>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.PointLineCell value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // Point must be written before Cell, because Deserialize assigns by position.
            formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.Point, options);
            // GetFormatterWithVerify fails if the resolver has no formatter for LineCell. The same
            // applies to LinePoint.
            formatterResolver.GetFormatterWithVerify<global::Models.LineCell>().Serialize(ref writer, value.Cell, options);
        }

        public global::Models.Msgs.PointLineCell Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil input throws rather than yielding null.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Each missing slot leaves its field at default: a 1-element array sets Point and
            // leaves Cell at its default value.
            var __Point__ = default(global::Models.LinePoint);
            var __Cell__ = default(global::Models.LineCell);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __Point__ = formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __Cell__ = formatterResolver.GetFormatterWithVerify<global::Models.LineCell>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements beyond index 1 are skipped as whole values.
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.PointLineCell();
            ____result.Point = __Point__;
            ____result.Cell = __Cell__;
            return ____result;
        }
    }


}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
