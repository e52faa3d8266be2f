/*
 * Converts a Material to and from a five-element MessagePack array: sync id, user id, material id,
 * define name and expiry time. The numbers are written directly, and the string and DateTime go
 * through the resolver's formatters. Deserialize reads the same positions back and returns null
 * for nil.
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
    /// <see cref="global::Models.Material"/>
    /// 序列器
    /// </summary>
    public sealed class MaterialFormatter : IMessagePackFormatter<global::Models.Material>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Material value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(5);
			writer.Write(value.SyncId);
			writer.Write(value.UserId);
			// MaterialId is written as a 64-bit value and read back with ReadInt64 at index 2.
			// Switching either side to Int32 would break values above the Int32 range.
			writer.Write(value.MaterialId);
			formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
			formatterResolver.GetFormatterWithVerify<DateTime>().Serialize(ref writer, value.Expired, options);
        }

        /// <summary>
        /// Missing trailing elements keep their defaults. A three-element array leaves DefineName
        /// null and Expired at default(DateTime).
        /// </summary>
        public global::Models.Material Deserialize(ref global::MessagePack.MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
			Int64 _syncId = default;
			global::System.Int32 _userId = default;
			Int64 _materialId = default;
			string _defineName = default;
			DateTime _expired = default;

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
						_materialId = reader.ReadInt64();
						continue;
                    case 3:
						_defineName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
						continue;
                    case 4:
						_expired = formatterResolver.GetFormatterWithVerify<DateTime>().Deserialize(ref reader, options);
						continue;
                    // Any element past index 4 is skipped.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var result = new global::Models.Material();
            result.SyncId = _syncId;
            result.UserId = _userId;
            result.MaterialId = _materialId;
            result.DefineName = _defineName;
            result.Expired = _expired;
            return result;
        }
    }
}
