/*
 * Converts a Friend to and from a ten-element MessagePack array. The integers are written
 * directly. The state and relation enums, the remark, the add time and the nested PlayerInfo go
 * through formatters taken from the options' resolver, so that resolver decides their wire form
 * and must know every one of these types. Deserialize walks the array by index in the same order
 * and assigns the collected values to a new Friend at the end.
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
    /// <see cref="global::Models.Friend"/>
    /// 序列器
    /// </summary>
    public sealed class FriendFormatter : IMessagePackFormatter<global::Models.Friend>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Friend value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(10);
			writer.Write(value.UserId);
			writer.Write(value.FriendId);
			formatterResolver.GetFormatterWithVerify<FriendState>().Serialize(ref writer, value.State, options);
			formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Remark, options);
			formatterResolver.GetFormatterWithVerify<DateTime>().Serialize(ref writer, value.AddTime, options);
			// Relation and PendingRelation share one type at indexes 5 and 6. Swapping their order
			// here or in Deserialize would raise no error; it would silently exchange the two
			// values.
			formatterResolver.GetFormatterWithVerify<FriendRelation>().Serialize(ref writer, value.Relation, options);
			formatterResolver.GetFormatterWithVerify<FriendRelation>().Serialize(ref writer, value.PendingRelation, options);
			formatterResolver.GetFormatterWithVerify<FriendRelationState>().Serialize(ref writer, value.RelationState, options);
			writer.Write(value.Intimacy);
			// PlayerInfo is nested as a single element, so the whole object occupies index 9
			// however many fields it has.
			formatterResolver.GetFormatterWithVerify<PlayerInfo>().Serialize(ref writer, value.Info, options);
        }

        /// <summary>
        /// Returns null for nil. Otherwise each missing trailing element leaves its property at the
        /// default: an eight-element array yields Intimacy 0 and a null Info.
        /// </summary>
        public global::Models.Friend Deserialize(ref global::MessagePack.MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
			Int32 _userId = default;
			Int32 _friendId = default;
			FriendState _state = default;
			string _remark = default;
			DateTime _addTime = default;
			FriendRelation _relation = default;
			FriendRelation _pendingRelation = default;
			global::Models.FriendRelationState _relationState = default;
			Int32 _intimacy = default;
			PlayerInfo _info = default;

			for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
						_userId = reader.ReadInt32();
						continue;
                    case 1:
						_friendId = reader.ReadInt32();
						continue;
                    case 2:
						_state = formatterResolver.GetFormatterWithVerify<global::Models.FriendState>().Deserialize(ref reader, options);
						continue;
                    case 3:
						_remark = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
						continue;
                    case 4:
						_addTime = formatterResolver.GetFormatterWithVerify<DateTime>().Deserialize(ref reader, options);
						continue;
                    case 5:
						_relation = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Deserialize(ref reader, options);
						continue;
                    case 6:
						_pendingRelation = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Deserialize(ref reader, options);
						continue;
                    case 7:
						_relationState = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Deserialize(ref reader, options);
						continue;
                    case 8:
						_intimacy = reader.ReadInt32();
						continue;
                    case 9:
						_info = formatterResolver.GetFormatterWithVerify<PlayerInfo>().Deserialize(ref reader, options);
						continue;
                    // Elements from index 10 on are skipped so the reader stays aligned with
                    // whatever follows this array.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // Properties are assigned only after the loop, so a partially read array still
            // produces a Friend with defaults for the absent positions.
            var result = new global::Models.Friend();
            result.UserId = _userId;
            result.FriendId = _friendId;
            result.State = _state;
            result.Remark = _remark;
            result.AddTime = _addTime;
            result.Relation = _relation;
            result.PendingRelation = _pendingRelation;
            result.RelationState = _relationState;
            result.Intimacy = _intimacy;
            result.Info = _info;
            return result;
        }
    }
}
