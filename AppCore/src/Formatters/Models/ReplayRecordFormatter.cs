/*
 * Encodes one ReplayRecord as a nine-element MessagePack array. The slots hold, in order: the
 * Sequence number, RecordType, Mode, a LineGrid, a list of FightContext, and one slot each for the
 * connect-line, fire-skill, ZhaDan and ChongLie records. Every slot other than Sequence is written
 * and read through the formatter the resolver returns for its type. Deserialize rejects nil for
 * the record itself and otherwise fills locals before building the result.
 */
namespace AppCore.Formatters.Models
{
    using System;
    using System.Collections.Generic;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class ReplayRecordFormatter : IMessagePackFormatter<global::Models.ReplayRecord>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.ReplayRecord value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // All nine slots are written for every record, whatever its RecordType. Nothing here
            // picks a slot based on the type.
            writer.WriteArrayHeader(9);
            writer.Write(value.Sequence);
            formatterResolver.GetFormatterWithVerify<global::Models.ReplayRecordType>().Serialize(ref writer, value.RecordType, options);
            formatterResolver.GetFormatterWithVerify<global::Models.GameMode>().Serialize(ref writer, value.Mode, options);
            formatterResolver.GetFormatterWithVerify<global::Models.LineGrid>().Serialize(ref writer, value.LineGrid, options);
            // FightContexts is a List, so its encoding is left to the resolver's list formatter,
            // which needs a formatter for FightContext as well.
            formatterResolver.GetFormatterWithVerify<List<global::Models.FightContext>>().Serialize(ref writer, value.FightContexts, options);
            // If the resolver returns the ConnectCellRecord, FireSkillRecord, ZhaDanSkillRecord
            // and ChongLieSkillRecord formatters of this namespace, each of these four slots is
            // read by a Deserialize that throws on nil. In that case each slot must hold an
            // encoded record.
            formatterResolver.GetFormatterWithVerify<global::Models.ConnectCellRecord>().Serialize(ref writer, value.ConnectLineCellRecord, options);
            formatterResolver.GetFormatterWithVerify<global::Models.FireSkillRecord>().Serialize(ref writer, value.FireSkillRecord, options);
            formatterResolver.GetFormatterWithVerify<global::Models.ZhaDanSkillRecord>().Serialize(ref writer, value.FireSkillZhaDanRecord, options);
            formatterResolver.GetFormatterWithVerify<global::Models.ChongLieSkillRecord>().Serialize(ref writer, value.FireChongLieSkillRecord, options);
        }
        
        public global::Models.ReplayRecord Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil ReplayRecord cannot be read; the exception propagates to the caller.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var __count__ = reader.ReadArrayHeader();
            var __Sequence__ = default(long);
            var __RecordType__ = default(global::Models.ReplayRecordType);
            var __Mode__ = default(global::Models.GameMode);
            var __LineGrid__ = default(global::Models.LineGrid);
            var __FightContexts__ = default(List<global::Models.FightContext>);
            var __ConnectLineCellRecord__ = default(global::Models.ConnectCellRecord);
            var __FireSkillRecord__ = default(global::Models.FireSkillRecord);
            var __FireSkillZhaDanRecord__ = default(global::Models.ZhaDanSkillRecord);
            var __FireChongLieSkillRecord__ = default(global::Models.ChongLieSkillRecord);
            // The cases follow the write order above. A shorter array stops the loop early and
            // leaves later slots at their defaults: for example, a four-element array fills
            // Sequence, RecordType, Mode and LineGrid and leaves FightContexts null.
            for (int i = 0; i < __count__; i++)
            {
                switch (i)
                {
                    case 0:
                        __Sequence__ = reader.ReadInt64();
                        break;
                    case 1:
                        __RecordType__ = formatterResolver.GetFormatterWithVerify<global::Models.ReplayRecordType>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __Mode__ = formatterResolver.GetFormatterWithVerify<global::Models.GameMode>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __LineGrid__ = formatterResolver.GetFormatterWithVerify<global::Models.LineGrid>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __FightContexts__ = formatterResolver.GetFormatterWithVerify<List<global::Models.FightContext>>().Deserialize(ref reader, options);
                        break;
                    case 5:
                    // Each nested Deserialize advances the shared reader past its whole element.
                    // That is why the reader is passed by ref rather than copied.
                    __ConnectLineCellRecord__ = formatterResolver.GetFormatterWithVerify<global::Models.ConnectCellRecord>().Deserialize(ref reader, options);
                        break;
                    case 6:
                        __FireSkillRecord__ = formatterResolver.GetFormatterWithVerify<global::Models.FireSkillRecord>().Deserialize(ref reader, options);
                        break;
                    case 7:
                        __FireSkillZhaDanRecord__ = formatterResolver.GetFormatterWithVerify<global::Models.ZhaDanSkillRecord>().Deserialize(ref reader, options);
                        break;
                    case 8:
                        __FireChongLieSkillRecord__ = formatterResolver.GetFormatterWithVerify<global::Models.ChongLieSkillRecord>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The ReplayRecord is created only after the loop, and every member is then set from
            // the locals.
            var ____result = new global::Models.ReplayRecord();
            ____result.Sequence = __Sequence__;
            ____result.RecordType = __RecordType__;
            ____result.Mode = __Mode__;
            ____result.LineGrid = __LineGrid__;
            ____result.FightContexts = __FightContexts__;
            ____result.ConnectLineCellRecord = __ConnectLineCellRecord__;
            ____result.FireSkillRecord = __FireSkillRecord__;
            ____result.FireSkillZhaDanRecord = __FireSkillZhaDanRecord__;
            ____result.FireChongLieSkillRecord = __FireChongLieSkillRecord__;
            return ____result;
        }
    }
}
