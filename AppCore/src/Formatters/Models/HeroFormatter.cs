/*
 * Converts a Hero to and from a three-element MessagePack array: a 64-bit sync id, a 32-bit user
 * id, and a define name string read and written through the resolver's string formatter. Nil on
 * the wire and a null Hero map onto each other. Deserialize ties values to properties by array
 * index.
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
    /// <see cref="global::Models.Hero"/>
    /// 序列器
    /// </summary>
    public sealed class HeroFormatter : IMessagePackFormatter<global::Models.Hero>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Hero value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
			// SyncId is written as a long and read back with ReadInt64 at index 0. UserId, at
			// index 1, is read as Int32.
			writer.Write(value.SyncId);
			writer.Write(value.UserId);
			formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
        }

        public global::Models.Hero Deserialize(ref global::MessagePack.MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
			Int64 _syncId = default;
			global::System.Int32 _userId = default;
			string _defineName = default;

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
						_defineName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
						continue;
                    // Extra elements are skipped, and absent ones keep default values. A
                    // one-element array gives UserId 0 and DefineName null.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var result = new global::Models.Hero();
            result.SyncId = _syncId;
            result.UserId = _userId;
            result.DefineName = _defineName;
            return result;
        }
    }
}
