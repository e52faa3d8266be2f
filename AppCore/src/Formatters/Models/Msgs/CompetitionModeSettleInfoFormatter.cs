#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    using global::System;
    using global::MessagePack;


    public sealed class CompetitionModeSettleInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.CompetitionModeSettleInfo>
    {

        /// <summary>
        /// Serialize reads each property of value directly, so value must be non-null. Each int
        /// goes out in MessagePack's most compact integer form: a Score of 5 takes one byte, and a
        /// Score of 70000 takes five.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.CompetitionModeSettleInfo value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The count of 9 must match the number of Write calls that follow, or a reader will
            // pair every later value with the wrong slot.
            writer.WriteArrayHeader(9);
            writer.Write(value.UserId);
            writer.Write(value.Union);
            writer.Write(value.UnionErasedCellsCount);
            writer.Write(value.PersonalErasedCellsCount);
            writer.Write(value.ValidCellsMaxCount);
            writer.Write(value.MaxComboxCount);
            writer.Write(value.Score);
            writer.Write(value.Ranking);
            // DivisionExp sits at index 8. Adding a field means raising the header to 10 and
            // adding a case 9 below. Moving an existing field changes what earlier data decodes
            // to.
            writer.Write(value.DivisionExp);
        }

        /// <summary>
        /// Because TryReadNil consumes a nil token, a nil in place of the array ends in an
        /// InvalidOperationException rather than a null result.
        /// </summary>
        public global::Models.Msgs.CompetitionModeSettleInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // ReadArrayHeader fails if the next token is not an array, such as a map. The length
            // it returns drives the loop below and need not be 9.
            var length = reader.ReadArrayHeader();
            // Each local starts at 0, so a property whose index is absent stays 0. For example, a
            // 7-element array fills UserId through Score and leaves Ranking and DivisionExp at 0.
            var __UserId__ = default(int);
            var __Union__ = default(int);
            var __UnionErasedCellsCount__ = default(int);
            var __PersonalErasedCellsCount__ = default(int);
            var __ValidCellsMaxCount__ = default(int);
            var __MaxComboxCount__ = default(int);
            var __Score__ = default(int);
            var __Ranking__ = default(int);
            var __DivisionExp__ = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 accepts any MessagePack integer form but fails when the stored
                        // value does not fit in an int.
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
                        __DivisionExp__ = reader.ReadInt32();
                        break;
                    // Indices past 8 are skipped whole, so an 11-element array still decodes, and
                    // elements 9 and 10 are dropped.
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The object is built only after the whole array has been consumed, which leaves the
            // reader positioned just past it for the caller.
            var ____result = new global::Models.Msgs.CompetitionModeSettleInfo();
            ____result.UserId = __UserId__;
            ____result.Union = __Union__;
            ____result.UnionErasedCellsCount = __UnionErasedCellsCount__;
            ____result.PersonalErasedCellsCount = __PersonalErasedCellsCount__;
            ____result.ValidCellsMaxCount = __ValidCellsMaxCount__;
            ____result.MaxComboxCount = __MaxComboxCount__;
            ____result.Score = __Score__;
            ____result.Ranking = __Ranking__;
            ____result.DivisionExp = __DivisionExp__;
            return ____result;
        }
    }


}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
