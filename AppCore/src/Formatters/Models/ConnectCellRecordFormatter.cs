/*
 * Encodes a ConnectCellRecord as a five-element MessagePack array in the order OperatorId, Union,
 * Path, Combo, MaxCombo, and rebuilds it by reading that array back position by position. Only
 * Path, a list of LinePoint, goes through a formatter from the resolver. The four integers are
 * written directly and read with ReadInt32.
 */
namespace AppCore.Formatters.Models
{
    using System;
    using System.Collections.Generic;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class ConnectCellRecordFormatter : IMessagePackFormatter<global::Models.ConnectCellRecord>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.ConnectCellRecord value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(5);
            writer.Write(value.OperatorId);
            writer.Write(value.Union);
            // GetFormatterWithVerify throws when the resolver has no formatter for the list of
            // LinePoint, so that type must be resolvable before any record can be written.
            formatterResolver.GetFormatterWithVerify<List<global::Models.LinePoint>>().Serialize(ref writer, value.Path, options);
            writer.Write(value.Combo);
            writer.Write(value.MaxCombo);
        }
        
        public global::Models.ConnectCellRecord Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var __count__ = reader.ReadArrayHeader();
            var __OperatorId__ = default(int);
            var __Union__ = default(int);
            var __Path__ = default(List<global::Models.LinePoint>);
            var __Combo__ = default(int);
            var __MaxCombo__ = default(int);
            // The loop runs over the count found in the data, not over five. A three-element array
            // fills OperatorId, Union and Path and leaves Combo and MaxCombo at 0. A sixth element
            // would reach the default branch and be skipped.
            for (int i = 0; i < __count__; i++)
            {
                switch (i)
                {
                    case 0:
                        __OperatorId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 2:
                        __Path__ = formatterResolver.GetFormatterWithVerify<List<global::Models.LinePoint>>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __Combo__ = reader.ReadInt32();
                        break;
                    case 4:
                    __MaxCombo__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.ConnectCellRecord();
            ____result.OperatorId = __OperatorId__;
            ____result.Union = __Union__;
            ____result.Path = __Path__;
            ____result.Combo = __Combo__;
            ____result.MaxCombo = __MaxCombo__;
            return ____result;
        }
    }
}
