/*
 * Converts a ChongLieSkillRecord to and from a two-element MessagePack array. Position 0 holds the
 * Union integer and position 1 holds NewLineGrid, which is encoded by whatever formatter the
 * options' resolver returns for LineGrid. Reading and writing both depend on these positions, so
 * the order of the Write calls and the case numbers must stay in step.
 */
namespace AppCore.Formatters.Models
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class ChongLieSkillRecordFormatter : IMessagePackFormatter<global::Models.ChongLieSkillRecord>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.ChongLieSkillRecord value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header count must equal the number of values written after it, here two.
            writer.WriteArrayHeader(2);
            writer.Write(value.Union);
            formatterResolver.GetFormatterWithVerify<global::Models.LineGrid>().Serialize(ref writer, value.NewLineGrid, options);
        }
        
        public global::Models.ChongLieSkillRecord Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil where the record should be is rejected with an exception instead of becoming
            // null.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var __count__ = reader.ReadArrayHeader();
            var __Union__ = default(int);
            var __NewLineGrid__ = default(global::Models.LineGrid);
            for (int i = 0; i < __count__; i++)
            {
                switch (i)
                {
                    case 0:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 1:
                        __NewLineGrid__ = formatterResolver.GetFormatterWithVerify<global::Models.LineGrid>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.ChongLieSkillRecord();
            ____result.Union = __Union__;
            ____result.NewLineGrid = __NewLineGrid__;
            return ____result;
        }
    }
}
