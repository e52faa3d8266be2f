/*
 * Converts a LinePoint to and from a two-element MessagePack array of row and column integers.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models
{
    /// <summary>
    /// <see cref="global::MessagePack.Formatters.IMessagePackFormatter"/>
    /// <see cref="global::Models.LinePoint"/>
    /// 序列器
    /// </summary>
    public sealed class LinePointFormatter : IMessagePackFormatter<global::Models.LinePoint>
    {
        /// <summary>
        /// No null branch: this always writes a two-element header followed by Row and Col.
        /// </summary>
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.LinePoint value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
			writer.Write(value.Row);
			writer.Write(value.Col);
        }

        public global::Models.LinePoint Deserialize(ref global::MessagePack.MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil value has no LinePoint to map to, so reading nil throws
            // InvalidOperationException instead of returning a value.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
			Int32 _row = default;
			Int32 _col = default;

			for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
						_row = reader.ReadInt32();
						continue;
                    case 1:
						_col = reader.ReadInt32();
						continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // Row and Col are passed to the constructor and set again in the initializer. A
            // missing element leaves that coordinate at 0.
            return new global::Models.LinePoint(_row, _col) { Row = _row, Col = _col };
        }
    }
}
