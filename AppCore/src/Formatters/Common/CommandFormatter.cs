/*
 * Writes a Command as a two-element MessagePack array, Id then Bytes, and reads such an array back
 * into a new Command.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Common
{
    public sealed class CommandFormatter : IMessagePackFormatter<global::Common.Command>
    {
        public void Serialize(ref MessagePackWriter writer, global::Common.Command value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.Id);
            // Bytes is written by the resolver's ArraySegment<byte> formatter, so its encoding
            // follows whatever the options' resolver supplies for that type.
            formatterResolver.GetFormatterWithVerify<System.ArraySegment<byte>>().Serialize(ref writer, value.Bytes, options);
        }

        public global::Common.Command Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil value cannot become a Command and throws InvalidOperationException.
            if (reader.TryReadNil()) throw new InvalidOperationException("typecode is null, struct not supported");

            IFormatterResolver formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Fields missing from a shorter array keep these defaults: Id 0 and a default segment.
            var id = default(System.UInt16);
            System.ArraySegment<byte> bytes = default;

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        id = reader.ReadUInt16();
                        continue;
                    case 1:
                        bytes = formatterResolver.GetFormatterWithVerify<System.ArraySegment<byte>>().Deserialize(ref reader, options);
                        continue;
                    default:
                        // Elements past the second are skipped, so arrays with extra entries still
                        // read.
                        reader.Skip();
                        continue;
                }
            }

            return new global::Common.Command()
            {
                Id = id,
                Bytes = bytes
            };
        }
    }
}
