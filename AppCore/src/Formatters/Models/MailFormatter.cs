/*
 * Converts a Mail to and from a ten-element MessagePack array. The ids and the coin and diamond
 * amounts are written directly. The title, content, both times and the state go through formatters
 * taken from the options' resolver, which decides their wire form. Deserialize fills locals by
 * array index and then builds the Mail, returning null for nil.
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
    /// <see cref="global::Models.Mail"/>
    /// 序列器
    /// </summary>
    public sealed class MailFormatter : IMessagePackFormatter<global::Models.Mail>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Mail value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(10);
			// SyncId is written as a long at index 0, while UserId and MailId at indexes 1 and 2
			// are 32-bit.
			writer.Write(value.SyncId);
			writer.Write(value.UserId);
			writer.Write(value.MailId);
			// Title and Content are both strings at indexes 3 and 4, so a reordering on only one
			// side swaps them silently.
			formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Title, options);
			formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Content, options);
			// ReceiveTime and ExpiredTime are both DateTime at indexes 5 and 6, with the same swap
			// risk if their order changes on one side only.
			formatterResolver.GetFormatterWithVerify<DateTime>().Serialize(ref writer, value.ReceiveTime, options);
			formatterResolver.GetFormatterWithVerify<DateTime>().Serialize(ref writer, value.ExpiredTime, options);
			// Coin and Diamond are both Int32 at indexes 7 and 8. The reader cannot tell them
			// apart, so only their position keeps them straight.
			writer.Write(value.Coin);
			writer.Write(value.Diamond);
			formatterResolver.GetFormatterWithVerify<MailState>().Serialize(ref writer, value.State, options);
        }

        /// <summary>
        /// Returns null for nil. Otherwise absent trailing elements keep defaults: a seven-element
        /// array gives Coin 0, Diamond 0 and the default MailState.
        /// </summary>
        public global::Models.Mail Deserialize(ref global::MessagePack.MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
			Int64 _syncId = default;
			global::System.Int32 _userId = default;
			Int32 _mailId = default;
			string _title = default;
			string _content = default;
			DateTime _receiveTime = default;
			DateTime _expiredTime = default;
			Int32 _coin = default;
			Int32 _diamond = default;
			MailState _state = default;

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
						_mailId = reader.ReadInt32();
						continue;
                    case 3:
						_title = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
						continue;
                    case 4:
						_content = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
						continue;
                    case 5:
						_receiveTime = formatterResolver.GetFormatterWithVerify<DateTime>().Deserialize(ref reader, options);
						continue;
                    case 6:
						_expiredTime = formatterResolver.GetFormatterWithVerify<DateTime>().Deserialize(ref reader, options);
						continue;
                    case 7:
						_coin = reader.ReadInt32();
						continue;
                    case 8:
						_diamond = reader.ReadInt32();
						continue;
                    case 9:
						_state = formatterResolver.GetFormatterWithVerify<global::Models.MailState>().Deserialize(ref reader, options);
						continue;
                    // Elements from index 10 onward are skipped so the reader stays aligned.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var result = new global::Models.Mail();
            result.SyncId = _syncId;
            result.UserId = _userId;
            result.MailId = _mailId;
            result.Title = _title;
            result.Content = _content;
            result.ReceiveTime = _receiveTime;
            result.ExpiredTime = _expiredTime;
            result.Coin = _coin;
            result.Diamond = _diamond;
            result.State = _state;
            return result;
        }
    }
}
