/*
 * Converts a LineCell to and from a two-element MessagePack array holding a validity flag and a
 * define name. Serialize writes nil for null and Deserialize returns null for nil. Otherwise both
 * values are read by position before the cell is built.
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
    /// <see cref="global::Models.LineCell"/>
    /// 序列器
    /// </summary>
    public sealed class LineCellFormatter : IMessagePackFormatter<global::Models.LineCell>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.LineCell value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
			// The flag goes first as a MessagePack boolean, matching ReadBoolean at case 0.
			writer.Write(value.IsValid);
			formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
        }

        public global::Models.LineCell Deserialize(ref global::MessagePack.MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
			Boolean _isValid = default;
			string _defineName = default;

			for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
						_isValid = reader.ReadBoolean();
						continue;
                    case 1:
						_defineName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
						continue;
                    // Elements past index 1 are skipped. An empty array yields IsValid false and
                    // DefineName null.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var result = new global::Models.LineCell();
            result.IsValid = _isValid;
            result.DefineName = _defineName;
            return result;
        }
    }
}
