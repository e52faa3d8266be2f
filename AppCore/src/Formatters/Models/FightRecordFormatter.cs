/*
 * Wraps the single Data list of a FightRecord in a one-element MessagePack array and reads it
 * back. The list is encoded by the resolver's formatter for a list of ReplayRecord, and that
 * formatter in turn needs a formatter for ReplayRecord from the same resolver. A nil where the
 * FightRecord should be is rejected with an exception.
 */
namespace AppCore.Formatters.Models
{
    using System;
    using System.Collections.Generic;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class FightRecordFormatter : IMessagePackFormatter<global::Models.FightRecord>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FightRecord value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<List<global::Models.ReplayRecord>>().Serialize(ref writer, value.Data, options);
        }
        
        public global::Models.FightRecord Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var __count__ = reader.ReadArrayHeader();
            var __Data__ = default(List<global::Models.ReplayRecord>);
            // An empty array (count 0) skips the loop and yields a FightRecord whose Data is null,
            // not an empty list.
            for (int i = 0; i < __count__; i++)
            {
                switch (i)
                {
                    case 0:
                        __Data__ = formatterResolver.GetFormatterWithVerify<List<global::Models.ReplayRecord>>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.FightRecord();
            ____result.Data = __Data__;
            return ____result;
        }
    }
}
