/*
 * Converts a FunModeSettleInfo to and from a nine-integer MessagePack array keyed by position. Its
 * slot order is the same as the fast-speed and room settle infos, and index 8 is TotalScore.
 * Serialize fixes that order and Deserialize mirrors it. Reordering either method breaks decoding
 * of existing data.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    using global::System;
    using global::MessagePack;


    public sealed class FunModeSettleInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.FunModeSettleInfo>
    {

        /// <summary>
        /// value must be non-null, since each property is read from it directly. Each number uses
        /// MessagePack's smallest fitting integer encoding.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.FunModeSettleInfo value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The nine here must equal the number of values written after it.
            writer.WriteArrayHeader(9);
            writer.Write(value.UserId);
            writer.Write(value.Union);
            writer.Write(value.UnionErasedCellsCount);
            writer.Write(value.PersonalErasedCellsCount);
            writer.Write(value.ValidCellsMaxCount);
            writer.Write(value.MaxComboxCount);
            writer.Write(value.Score);
            writer.Write(value.Ranking);
            // Appending a field means writing it after TotalScore, raising the header to 10, and
            // adding case 9 to the switch.
            writer.Write(value.TotalScore);
        }

        public global::Models.Msgs.FunModeSettleInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil input throws InvalidOperationException instead of producing null.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // ReadArrayHeader rejects a non-array token. The count it returns bounds the loop.
            var length = reader.ReadArrayHeader();
            // Slots missing from a short array stay 0. With 8 elements, for instance, only
            // TotalScore is left at 0.
            var __UserId__ = default(int);
            var __Union__ = default(int);
            var __UnionErasedCellsCount__ = default(int);
            var __PersonalErasedCellsCount__ = default(int);
            var __ValidCellsMaxCount__ = default(int);
            var __MaxComboxCount__ = default(int);
            var __Score__ = default(int);
            var __Ranking__ = default(int);
            var __TotalScore__ = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 decodes any integer encoding whose value fits in an int and
                        // fails otherwise.
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 2:
                        __UnionErasedCellsCount__ = reader.ReadInt32();
                        break;
                    case 3:
                        __PersonalErasedCellsCount__ = reader.ReadInt32();
                        break;
                    case 4:
                        __ValidCellsMaxCount__ = reader.ReadInt32();
                        break;
                    case 5:
                        __MaxComboxCount__ = reader.ReadInt32();
                        break;
                    case 6:
                        __Score__ = reader.ReadInt32();
                        break;
                    case 7:
                        __Ranking__ = reader.ReadInt32();
                        break;
                    case 8:
                        __TotalScore__ = reader.ReadInt32();
                        break;
                    default:
                        // Skipping unknown indices lets arrays longer than nine decode, with the
                        // surplus discarded.
                        reader.Skip();
                        break;
                }
            }

            // The result is created with its parameterless constructor and filled from the locals
            // once the array is fully read.
            var ____result = new global::Models.Msgs.FunModeSettleInfo();
            ____result.UserId = __UserId__;
            ____result.Union = __Union__;
            ____result.UnionErasedCellsCount = __UnionErasedCellsCount__;
            ____result.PersonalErasedCellsCount = __PersonalErasedCellsCount__;
            ____result.ValidCellsMaxCount = __ValidCellsMaxCount__;
            ____result.MaxComboxCount = __MaxComboxCount__;
            ____result.Score = __Score__;
            ____result.Ranking = __Ranking__;
            ____result.TotalScore = __TotalScore__;
            return ____result;
        }
    }


}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
