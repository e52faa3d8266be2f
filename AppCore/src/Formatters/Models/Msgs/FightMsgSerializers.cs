/*
 * Converts the fight-related request, response and notification messages to and from MessagePack
 * arrays, with one formatter class for each message type. Each Serialize writes an array header
 * whose count equals the number of fields, then writes the fields in a fixed order. Each
 * Deserialize reads the header, assigns elements by their position in the array, skips any
 * elements past the known ones, and only then builds the message object. Int and long fields go
 * straight through the writer and reader, while strings, byte arrays and FightMatchRound values
 * are handed to formatters looked up from the options' resolver. Because positions act as the
 * keys, Serialize and Deserialize of a class must keep the same field order.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// StartFightReqMsg carries only MapName, so it is encoded as the one-element array [MapName].
    /// </summary>
    public sealed class StartFightReqMsgFormatter : IMessagePackFormatter<StartFightReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, StartFightReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The count 1 must match the number of values written after it. If it did not, a
            // reader would treat the next value in the stream as part of this array, or treat part
            // of this array as the next value.
            writer.WriteArrayHeader(1);
            // The resolver's string formatter writes a null MapName as nil, and the matching
            // Deserialize reads that nil back as null.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.MapName, options);
        }

        /// <summary>
        /// Accepts arrays of any length. With length 0, MapName stays null. With length 3, element
        /// 0 becomes MapName and elements 1 and 2 are skipped.
        /// </summary>
        public StartFightReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil where the array should be is rejected with an exception rather than returned
            // as null, so callers of this formatter never receive a null message.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __MapName__ = default;
            // The loop index i is the field key: position 0 always means MapName, whatever the
            // sender intended.
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __MapName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Unknown trailing elements must still be consumed. Without Skip, the
                        // reader would stop inside this array, and the caller's next read would
                        // start at a leftover element instead of the next value.
                        reader.Skip();
                        break;
                }
            }
            // The message is created only after the whole array has been read. If a read throws
            // part-way, no half-filled object is produced.
            var __result = new global::Models.Msgs.StartFightReqMsg();
            __result.MapName = __MapName__;
            return __result;
        }
    }

    /// <summary>
    /// The StartFightRspMsg response is encoded as the two-element array [ErrorCode, MapName].
    /// </summary>
    public sealed class StartFightRspMsgFormatter : IMessagePackFormatter<StartFightRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, StartFightRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // writer.Write(int) picks the smallest MessagePack integer form. For example,
            // ErrorCode 0 takes one byte and ErrorCode 100000 takes five, so field sizes vary with
            // their values.
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.MapName, options);
        }

        public StartFightRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            // A two-element array fills both fields. A one-element array fills only ErrorCode and
            // leaves MapName null. An empty array leaves ErrorCode at 0.
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            string __MapName__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // ReadInt32 accepts any MessagePack integer encoding and throws if the
                        // stored value does not fit into an int.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __MapName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Extra elements after MapName are stepped over one whole value at a time,
                        // so nested arrays or maps in them are skipped completely.
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.StartFightRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.MapName = __MapName__;
            return __result;
        }
    }

    /// <summary>
    /// NotifyStartFightMsg has the same one-element [MapName] layout as StartFightReqMsg. For the
    /// same MapName the bytes of the two messages are identical, so which formatter to use has to
    /// be known outside this code.
    /// </summary>
    public sealed class NotifyStartFightMsgFormatter : IMessagePackFormatter<NotifyStartFightMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyStartFightMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.MapName, options);
        }

        public NotifyStartFightMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __MapName__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // Position 0 is read as a string or nil; any other MessagePack type at
                        // this position makes the string formatter throw.
                        __MapName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyStartFightMsg();
            __result.MapName = __MapName__;
            return __result;
        }
    }

    /// <summary>
    /// ReturnFightReqMsg has no fields and is encoded as an empty array.
    /// </summary>
    public sealed class ReturnFightReqMsgFormatter : IMessagePackFormatter<ReturnFightReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ReturnFightReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // An empty array, rather than no bytes, keeps the message a single complete
            // MessagePack value that Deserialize can read back and a container can hold.
            writer.WriteArrayHeader(0);
        }

        public ReturnFightReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            // The header is still read even though no fields are expected, because it moves the
            // reader past the array marker and tells how many elements follow.
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                // Every element is skipped. A two-element array, for example, results in two Skip
                // calls and a plain ReturnFightReqMsg, leaving the reader just after the array.
                reader.Skip();
            }
            var __result = new global::Models.Msgs.ReturnFightReqMsg();
            return __result;
        }
    }

    /// <summary>
    /// ReturnFightRspMsg is encoded as the one-element array [ErrorCode].
    /// </summary>
    public sealed class ReturnFightRspMsgFormatter : IMessagePackFormatter<ReturnFightRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ReturnFightRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public ReturnFightRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // If the array is empty, ErrorCode stays 0, which cannot be told apart from a sent 0.
            int __ErrorCode__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.ReturnFightRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// StartFightMatchReqMsg carries no fields and uses the same empty-array encoding as
    /// ReturnFightReqMsg.
    /// </summary>
    public sealed class StartFightMatchReqMsgFormatter : IMessagePackFormatter<StartFightMatchReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, StartFightMatchReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(0);
        }

        public StartFightMatchReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                // Any elements present are skipped one value at a time, so the reader ends just
                // after the array whatever its length.
                reader.Skip();
            }
            var __result = new global::Models.Msgs.StartFightMatchReqMsg();
            return __result;
        }
    }

    /// <summary>
    /// StartFightMatchRspMsg uses the [ErrorCode] layout shared by the other single-code responses.
    /// </summary>
    public sealed class StartFightMatchRspMsgFormatter : IMessagePackFormatter<StartFightMatchRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, StartFightMatchRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public StartFightMatchRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // An ErrorCode written as a negative or wide integer is read back
                        // unchanged as long as it fits in an int.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.StartFightMatchRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// Unlike StartFightMatchReqMsg, StartFightQuickMatchReqMsg carries a MapName, encoded as
    /// [MapName].
    /// </summary>
    public sealed class StartFightQuickMatchReqMsgFormatter : IMessagePackFormatter<StartFightQuickMatchReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, StartFightQuickMatchReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.MapName, options);
        }

        public StartFightQuickMatchReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __MapName__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // A null MapName sent as nil comes back as null here, the same as when the
                        // array is empty.
                        __MapName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.StartFightQuickMatchReqMsg();
            __result.MapName = __MapName__;
            return __result;
        }
    }

    /// <summary>
    /// StartFightQuickMatchRspMsg is encoded as [ErrorCode].
    /// </summary>
    public sealed class StartFightQuickMatchRspMsgFormatter : IMessagePackFormatter<StartFightQuickMatchRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, StartFightQuickMatchRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public StartFightQuickMatchRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.StartFightQuickMatchRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// StopFightMatchReqMsg carries no fields and is encoded as an empty array.
    /// </summary>
    public sealed class StopFightMatchReqMsgFormatter : IMessagePackFormatter<StopFightMatchReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, StopFightMatchReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(0);
        }

        public StopFightMatchReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                reader.Skip();
            }
            var __result = new global::Models.Msgs.StopFightMatchReqMsg();
            return __result;
        }
    }

    /// <summary>
    /// StopFightMatchRspMsg is encoded as [ErrorCode].
    /// </summary>
    public sealed class StopFightMatchRspMsgFormatter : IMessagePackFormatter<StopFightMatchRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, StopFightMatchRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public StopFightMatchRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // ErrorCode starts at 0 and keeps that value unless position 0 is present in the
            // array.
            int __ErrorCode__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.StopFightMatchRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// NotifyStartFightMatchMsg wraps a single FightMatchRound value as [Round].
    /// </summary>
    public sealed class NotifyStartFightMatchMsgFormatter : IMessagePackFormatter<NotifyStartFightMatchMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyStartFightMatchMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // Round's own encoding comes from whatever formatter the resolver returns for
            // FightMatchRound and is nested inside element 0. GetFormatterWithVerify throws if the
            // resolver has no formatter for that type, so the options passed in must cover it.
            formatterResolver.GetFormatterWithVerify<global::Models.FightMatchRound>().Serialize(ref writer, value.Round, options);
        }

        public NotifyStartFightMatchMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // If the array is empty, Round keeps the default value of FightMatchRound.
            global::Models.FightMatchRound __Round__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The nested formatter must consume exactly one complete value. Otherwise
                        // any later elements would be read, or skipped, from the wrong position.
                        __Round__ = formatterResolver.GetFormatterWithVerify<global::Models.FightMatchRound>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyStartFightMatchMsg();
            __result.Round = __Round__;
            return __result;
        }
    }

    /// <summary>
    /// NotifyStopFightMatchMsg has no fields and is encoded as an empty array.
    /// </summary>
    public sealed class NotifyStopFightMatchMsgFormatter : IMessagePackFormatter<NotifyStopFightMatchMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyStopFightMatchMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(0);
        }

        public NotifyStopFightMatchMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                reader.Skip();
            }
            var __result = new global::Models.Msgs.NotifyStopFightMatchMsg();
            return __result;
        }
    }

    /// <summary>
    /// NotifyFightMatchRoundChangedMsg uses the same [Round] layout as NotifyStartFightMatchMsg, so
    /// its bytes match that message for an equal Round.
    /// </summary>
    public sealed class NotifyFightMatchRoundChangedMsgFormatter : IMessagePackFormatter<NotifyFightMatchRoundChangedMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyFightMatchRoundChangedMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The same resolver lookup as in NotifyStartFightMatchMsgFormatter applies here, so
            // both messages encode Round identically.
            formatterResolver.GetFormatterWithVerify<global::Models.FightMatchRound>().Serialize(ref writer, value.Round, options);
        }

        public NotifyFightMatchRoundChangedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            global::Models.FightMatchRound __Round__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // Round is read from position 0 with the resolver's FightMatchRound
                        // formatter and is assigned to the message only after the loop ends.
                        __Round__ = formatterResolver.GetFormatterWithVerify<global::Models.FightMatchRound>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyFightMatchRoundChangedMsg();
            __result.Round = __Round__;
            return __result;
        }
    }

    /// <summary>
    /// NotifyFightMatchSuccessMsg carries no data and is encoded as an empty array.
    /// </summary>
    public sealed class NotifyFightMatchSuccessMsgFormatter : IMessagePackFormatter<NotifyFightMatchSuccessMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyFightMatchSuccessMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(0);
        }

        public NotifyFightMatchSuccessMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                reader.Skip();
            }
            var __result = new global::Models.Msgs.NotifyFightMatchSuccessMsg();
            return __result;
        }
    }

    /// <summary>
    /// StartRoomFightReqMsg has no fields and is encoded as an empty array.
    /// </summary>
    public sealed class StartRoomFightReqMsgFormatter : IMessagePackFormatter<StartRoomFightReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, StartRoomFightReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(0);
        }

        public StartRoomFightReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                reader.Skip();
            }
            var __result = new global::Models.Msgs.StartRoomFightReqMsg();
            return __result;
        }
    }

    /// <summary>
    /// StartRoomFightRspMsg is encoded as [ErrorCode].
    /// </summary>
    public sealed class StartRoomFightRspMsgFormatter : IMessagePackFormatter<StartRoomFightRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, StartRoomFightRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public StartRoomFightRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // Only position 0 is read as an int. Anything after it is skipped, so a
                        // longer array still gives a valid response.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.StartRoomFightRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// GetFightReplayDataReqMsg carries one long, FightId, encoded as [FightId].
    /// </summary>
    public sealed class GetFightReplayDataReqMsgFormatter : IMessagePackFormatter<GetFightReplayDataReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, GetFightReplayDataReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // Write(long) also chooses the smallest integer form. For example, FightId 5 fits in
            // one byte, so the field has no fixed 8-byte width.
            writer.Write(value.FightId);
        }

        public GetFightReplayDataReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            long __FightId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // ReadInt64 accepts any integer form written above and throws if an
                        // unsigned value is larger than long can hold.
                        __FightId__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.GetFightReplayDataReqMsg();
            __result.FightId = __FightId__;
            return __result;
        }
    }

    /// <summary>
    /// GetFightReplayDataRspMsg is encoded as the three-element array [ErrorCode, FightId, Data].
    /// </summary>
    public sealed class GetFightReplayDataRspMsgFormatter : IMessagePackFormatter<GetFightReplayDataRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, GetFightReplayDataRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.ErrorCode);
            writer.Write(value.FightId);
            // Data goes through the resolver's byte[] formatter, which writes it as MessagePack
            // binary data, or as nil when Data is null.
            formatterResolver.GetFormatterWithVerify<byte[]>().Serialize(ref writer, value.Data, options);
        }

        public GetFightReplayDataRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            // Positions fix the meaning of each element. With length 2, ErrorCode and FightId are
            // set and Data stays null. With length 4, the fourth element is skipped.
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            long __FightId__ = default;
            byte[] __Data__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // FightId is read as a long here. It must match the writer's
                        // Write(value.FightId) at position 1, or the fields would be swapped.
                        __FightId__ = reader.ReadInt64();
                        break;
                    case 2:
                        // Element 2 is read with the same resolver formatter used by Serialize, so
                        // a nil Data comes back as null.
                        __Data__ = formatterResolver.GetFormatterWithVerify<byte[]>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // All three fields are assigned together after reading finishes, so the message either
            // has every field that was present in the array or is not built at all.
            var __result = new global::Models.Msgs.GetFightReplayDataRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.FightId = __FightId__;
            __result.Data = __Data__;
            return __result;
        }
    }
}
