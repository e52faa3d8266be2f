/*
 * Converts a FriendSearchResult to and from a three-element MessagePack array: the user id, then
 * the nickname, then the head icon. The id is written directly, and the two strings go through the
 * resolver's string formatter. Deserialize matches values by position and treats nil as a null
 * result.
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
    /// <see cref="global::Models.FriendSearchResult"/>
    /// 序列器
    /// </summary>
    public sealed class FriendSearchResultFormatter : IMessagePackFormatter<global::Models.FriendSearchResult>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.FriendSearchResult value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
			writer.Write(value.UserId);
			formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
			// NickName and HeadIcon are both strings, at indexes 1 and 2, so reordering only one
			// side would swap them without any error.
			formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadIcon, options);
        }

        public global::Models.FriendSearchResult Deserialize(ref global::MessagePack.MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            // The loop trusts this payload count rather than the three fields written by
            // Serialize. A two-element array leaves HeadIcon null.
            var length = reader.ReadArrayHeader();
			Int32 _userId = default;
			string _nickName = default;
			string _headIcon = default;

			for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
						_userId = reader.ReadInt32();
						continue;
                    case 1:
						_nickName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
						continue;
                    case 2:
						_headIcon = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
						continue;
                    // Any element beyond index 2 is consumed with Skip so the reader ends past the
                    // whole array.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var result = new global::Models.FriendSearchResult();
            result.UserId = _userId;
            result.NickName = _nickName;
            result.HeadIcon = _headIcon;
            return result;
        }
    }
}
