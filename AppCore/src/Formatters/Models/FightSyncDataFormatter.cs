/*
 * Converts FightSyncData to and from a four-element MessagePack array: the FightContext list, the
 * state id as Int32, the remaining time as Int64, and a SortedList of LineGrid keyed by int. The
 * two numbers are written directly. The two collections go to formatters fetched from the options'
 * resolver, which in turn need formatters for FightContext and LineGrid. Deserialize reads the
 * elements back by position and returns null for nil.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;
using System;
using System.Buffers;
using System.Collections.Generic;
using Common;
using AppCore.Formatters;

namespace AppCore.Formatters.Models
{
    /// <summary>
    /// <see cref="global::MessagePack.Formatters.IMessagePackFormatter"/>
    /// <see cref="global::Models.FightSyncData"/>
    /// 序列器
    /// </summary>
    public sealed class FightSyncDataFormatter : IMessagePackFormatter<global::Models.FightSyncData>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.FightSyncData value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(4);
			// GetFormatterWithVerify throws if the resolver has no formatter for the requested
			// type, so the resolver in options must cover both List<FightContext> and
			// SortedList<int, LineGrid>.
			formatterResolver.GetFormatterWithVerify<List<FightContext>>().Serialize(ref writer, value.Contexts, options);
			writer.Write(value.StateId);
			writer.Write(value.RemainingTime);
			formatterResolver.GetFormatterWithVerify<SortedList<int, LineGrid>>().Serialize(ref writer, value.LineGrids, options);
        }

        public global::Models.FightSyncData Deserialize(ref global::MessagePack.MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
			List<FightContext> _contexts = default;
			Int32 _stateId = default;
			Int64 _remainingTime = default;
			SortedList<int, LineGrid> _lineGrids = default;

			for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
						_contexts = formatterResolver.GetFormatterWithVerify<List<FightContext>>().Deserialize(ref reader, options);
						continue;
                    case 1:
						_stateId = reader.ReadInt32();
						continue;
                    case 2:
						// RemainingTime is read as Int64 to match the 64-bit value written at
						// index 2. An Int32 read would fail for values outside the Int32 range.
						_remainingTime = reader.ReadInt64();
						continue;
                    case 3:
						_lineGrids = formatterResolver.GetFormatterWithVerify<SortedList<int, LineGrid>>().Deserialize(ref reader, options);
						continue;
                    // Elements past index 3 are skipped. Missing elements leave the collections
                    // null and the numbers zero.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var result = new global::Models.FightSyncData();
            result.Contexts = _contexts;
            result.StateId = _stateId;
            result.RemainingTime = _remainingTime;
            result.LineGrids = _lineGrids;
            return result;
        }
    }
}
