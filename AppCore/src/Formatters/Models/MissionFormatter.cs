/*
 * Converts a Mission to and from a six-element MessagePack array: sync id, user id, mission name,
 * state, progress and reset time. The numbers are written directly. The name, the MissionState and
 * the reset time go through formatters fetched from the options' resolver, so the resolver must
 * supply one for MissionState. Deserialize reads the elements back by index and returns null for
 * nil.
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
    /// <see cref="global::Models.Mission"/>
    /// 序列器
    /// </summary>
    public sealed class MissionFormatter : IMessagePackFormatter<global::Models.Mission>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Mission value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(6);
			writer.Write(value.SyncId);
			writer.Write(value.UserId);
			formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MissionName, options);
			// State sits at index 3 between two differently typed elements, and Deserialize reads
			// it with the MissionState formatter. Both sides must agree on that type and position.
			formatterResolver.GetFormatterWithVerify<MissionState>().Serialize(ref writer, value.State, options);
			writer.Write(value.Progress);
			formatterResolver.GetFormatterWithVerify<DateTime>().Serialize(ref writer, value.ResetTime, options);
        }

        /// <summary>
        /// With fewer than six elements, the absent ones keep defaults. A four-element array gives
        /// Progress 0 and ResetTime at default(DateTime).
        /// </summary>
        public global::Models.Mission Deserialize(ref global::MessagePack.MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
			Int64 _syncId = default;
			global::System.Int32 _userId = default;
			string _missionName = default;
			MissionState _state = default;
			Int32 _progress = default;
			DateTime _resetTime = default;

			for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
						_syncId = reader.ReadInt64();
						continue;
                    case 1:
						_userId = reader.ReadInt32();
						continue;
                    case 2:
						_missionName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
						continue;
                    case 3:
						_state = formatterResolver.GetFormatterWithVerify<global::Models.MissionState>().Deserialize(ref reader, options);
						continue;
                    case 4:
						_progress = reader.ReadInt32();
						continue;
                    case 5:
						_resetTime = formatterResolver.GetFormatterWithVerify<DateTime>().Deserialize(ref reader, options);
						continue;
                    // Elements past index 5 are consumed with Skip so the reader ends after the
                    // whole array.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // The Mission is created only after every element has been read, then populated
            // through its property setters.
            var result = new global::Models.Mission();
            result.SyncId = _syncId;
            result.UserId = _userId;
            result.MissionName = _missionName;
            result.State = _state;
            result.Progress = _progress;
            result.ResetTime = _resetTime;
            return result;
        }
    }
}
