/*
 * Converts a FightResult to and from a MessagePack array of ten elements: nine integers followed
 * by one boolean. Serialize writes the properties in a fixed order, and Deserialize maps each
 * array index back to the same property. The position in the array, not a key, ties a value to its
 * property. Nil on the wire and a null FightResult map onto each other.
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
    /// <see cref="global::Models.FightResult"/>
    /// 序列器
    /// </summary>
    public sealed class FightResultFormatter : IMessagePackFormatter<global::Models.FightResult>
    {
        /// <summary>
        /// Writes nil for a null result. Otherwise it writes a header announcing exactly ten
        /// elements, and the ten Write calls after it must match that count for the array to be
        /// well formed.
        /// </summary>
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.FightResult value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(10);
			writer.Write(value.UserId);
			writer.Write(value.Union);
			writer.Write(value.UnerasedCellsCount);
			writer.Write(value.PersonalErasedCellsCount);
			writer.Write(value.UnionErasedCellsCount);
			writer.Write(value.PersonalMaxComboxCount);
			writer.Write(value.Score);
			writer.Write(value.Ranking);
			writer.Write(value.UnionRanking);
			// Escaped is the only boolean and sits last, at index 9, where Deserialize reads it
			// with ReadBoolean. Moving it or changing its type means changing case 9 as well.
			writer.Write(value.Escaped);
        }

        /// <summary>
        /// Returns null for nil. Otherwise it takes the element count from the payload and fills
        /// locals by index, so a shorter array leaves the trailing fields at their defaults. With a
        /// length of 8, UnionRanking stays 0 and Escaped stays false.
        /// </summary>
        public global::Models.FightResult Deserialize(ref global::MessagePack.MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
			Int32 _userId = default;
			Int32 _union = default;
			Int32 _unerasedCellsCount = default;
			Int32 _personalErasedCellsCount = default;
			Int32 _unionErasedCellsCount = default;
			Int32 _personalMaxComboxCount = default;
			Int32 _score = default;
			Int32 _ranking = default;
			Int32 _unionRanking = default;
			Boolean _escaped = default;

			for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
						_userId = reader.ReadInt32();
						continue;
                    case 1:
						_union = reader.ReadInt32();
						continue;
                    case 2:
						_unerasedCellsCount = reader.ReadInt32();
						continue;
                    case 3:
						_personalErasedCellsCount = reader.ReadInt32();
						continue;
                    case 4:
						_unionErasedCellsCount = reader.ReadInt32();
						continue;
                    case 5:
						_personalMaxComboxCount = reader.ReadInt32();
						continue;
                    case 6:
						_score = reader.ReadInt32();
						continue;
                    case 7:
						_ranking = reader.ReadInt32();
						continue;
                    case 8:
						_unionRanking = reader.ReadInt32();
						continue;
                    case 9:
						_escaped = reader.ReadBoolean();
						continue;
                    // Indexes from 10 upward are consumed and dropped with Skip, which keeps the
                    // reader aligned with what follows the array. A 12-element array, for example,
                    // has two values skipped.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // The object is built only after the whole array has been read, through the
            // parameterless constructor and the property setters.
            var result = new global::Models.FightResult();
            result.UserId = _userId;
            result.Union = _union;
            result.UnerasedCellsCount = _unerasedCellsCount;
            result.PersonalErasedCellsCount = _personalErasedCellsCount;
            result.UnionErasedCellsCount = _unionErasedCellsCount;
            result.PersonalMaxComboxCount = _personalMaxComboxCount;
            result.Score = _score;
            result.Ranking = _ranking;
            result.UnionRanking = _unionRanking;
            result.Escaped = _escaped;
            return result;
        }
    }
}
