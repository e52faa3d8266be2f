/*
 * Converts a LineGrid to and from a four-element MessagePack array: row count, column count, valid
 * cell count and the two-dimensional LineCell array. The cell array is handed to the resolver's
 * formatter for LineCell[,], which needs a LineCell formatter for the elements. Deserialize
 * restores all four values by position and returns null for nil.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;
using System;
using System.Buffers;
using Common;
using AppCore.Formatters;

namespace AppCore.Formatters.Models
{
    /// <summary>
    /// <see cref="global::MessagePack.Formatters.IMessagePackFormatter"/>
    /// <see cref="global::Models.LineGrid"/>
    /// 序列器
    /// </summary>
    public sealed class LineGridFormatter : IMessagePackFormatter<global::Models.LineGrid>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.LineGrid value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(4);
			writer.Write(value.RowCount);
			writer.Write(value.ColCount);
			writer.Write(value.ValidCellsCount);
			// The three counts are written separately from Cells. Deserialize stores them as read
			// and does not compare them with the dimensions of the array it gets back.
			formatterResolver.GetFormatterWithVerify<LineCell[,]>().Serialize(ref writer, value.Cells, options);
        }

        public global::Models.LineGrid Deserialize(ref global::MessagePack.MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
			Int32 _rowCount = default;
			Int32 _colCount = default;
			Int32 _validCellsCount = default;
			LineCell[,] _cells = default;

			for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
						_rowCount = reader.ReadInt32();
						continue;
                    case 1:
						_colCount = reader.ReadInt32();
						continue;
                    case 2:
						_validCellsCount = reader.ReadInt32();
						continue;
                    case 3:
						_cells = formatterResolver.GetFormatterWithVerify<LineCell[,]>().Deserialize(ref reader, options);
						continue;
                    // Elements past index 3 are skipped.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // A payload with fewer than four elements yields a grid whose Cells is null, while the
            // counts read so far are kept.
            var result = new global::Models.LineGrid();
            result.RowCount = _rowCount;
            result.ColCount = _colCount;
            result.ValidCellsCount = _validCellsCount;
            result.Cells = _cells;
            return result;
        }
    }
}
