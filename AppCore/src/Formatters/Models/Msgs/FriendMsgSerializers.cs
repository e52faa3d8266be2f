/*
 * Converts each friend-related request, response and notification message to and from a
 * MessagePack array in which each element's position stands for one property. Each formatter's
 * Serialize writes an array header sized to its field count and then the fields in a fixed order.
 * Ints and bools are written directly; strings, lists, Friend, FriendRelation, FriendRelationState
 * and PlayerInfo are handed to formatters taken from the options' resolver. Deserialize reads the
 * header, walks the elements by index, stores known positions in locals, skips positions past the
 * known ones and only then builds the message, so fields missing from a shorter array keep their
 * defaults. The position of every field is the wire contract: each Serialize's write order and its
 * Deserialize's case numbers must match on both ends. The formatters share no state and work only
 * on the reader or writer and options passed to each call.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Maps NotifyInitFriendsMsg to a one-element array whose single element is the whole Friends
    /// list, so the list nests inside the message array as one value.
    /// </summary>
    public sealed class NotifyInitFriendsMsgFormatter : IMessagePackFormatter<NotifyInitFriendsMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyInitFriendsMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header count must equal the number of values written after it; if they differ, a
            // reader would take bytes of the following data as part of this message, or stop
            // before reaching them.
            writer.WriteArrayHeader(1);
            // The list goes through the resolver's List<Friend> formatter, which in turn needs a
            // Friend formatter; GetFormatterWithVerify throws if the resolver has none for the
            // type, so the options must carry a resolver that knows these models.
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Friend>>().Serialize(ref writer, value.Friends, options);
        }

        /// <summary>
        /// Rebuilds the message from its array. A nil where the array should be throws
        /// InvalidOperationException rather than yielding null, so a receiver only ever gets a
        /// message object or an exception.
        /// </summary>
        public NotifyInitFriendsMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            // The count comes from the sender's bytes, not from this type, so it may be smaller or
            // larger than the one element this formatter writes.
            var length = reader.ReadArrayHeader();
            global::System.Collections.Generic.List<global::Models.Friend> __Friends__ = default;
            // Walking by index lets one loop accept any length: with length 0 the body never runs
            // and Friends stays null; with length 3, element 0 is read and elements 1 and 2 are
            // skipped.
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __Friends__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Friend>>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Skip consumes one complete element, including any nested array or map
                        // inside it, so the reader always ends just past this message's array
                        // whatever extra data a sender appended.
                        reader.Skip();
                        break;
                }
            }
            // The object is built only after every element has been read, so a failure inside any
            // nested read throws before a partly filled message exists.
            var __result = new global::Models.Msgs.NotifyInitFriendsMsg();
            __result.Friends = __Friends__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes AddFriendReqMsg as a one-element array holding only FriendId.
    /// </summary>
    public sealed class AddFriendReqMsgFormatter : IMessagePackFormatter<AddFriendReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, AddFriendReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // Write picks the shortest MessagePack integer form: FriendId 42 gives the two bytes
            // 0x91 0x2A (fixarray header of one, then positive fixint), while 70000 needs 0xCE
            // plus four bytes after the header.
            writer.Write(value.FriendId);
        }

        /// <summary>
        /// Reads FriendId from position 0; an empty array leaves it at 0, and any elements after
        /// the first are skipped.
        /// </summary>
        public AddFriendReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // ReadInt32 accepts any MessagePack integer form whose value fits in an
                        // int, so the size the writer chose does not matter; a non-integer element
                        // here throws instead of being skipped.
                        __FriendId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.AddFriendReqMsg();
            __result.FriendId = __FriendId__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes AddFriendRspMsg as a two-element array: ErrorCode at position 0, then the Friend
    /// object at position 1.
    /// </summary>
    public sealed class AddFriendRspMsgFormatter : IMessagePackFormatter<AddFriendRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, AddFriendRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // ErrorCode must be written before Friend because Deserialize reads case 0 as an int
            // and case 1 through the Friend formatter; swapping the two writes would make the
            // reader meet a Friend where it expects an int.
            writer.Write(value.ErrorCode);
            // Friend's inner layout is decided by the resolver's Friend formatter; whatever it
            // writes counts as one element of this array.
            formatterResolver.GetFormatterWithVerify<global::Models.Friend>().Serialize(ref writer, value.Friend, options);
        }

        /// <summary>
        /// A one-element array fills only ErrorCode and leaves Friend null, so a receiver must
        /// handle a null Friend even when an ErrorCode is present.
        /// </summary>
        public AddFriendRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            global::Models.Friend __Friend__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The Friend formatter is looked up through the same resolver that
                        // Serialize used, so both ends must be configured with matching resolvers
                        // for the nested bytes to line up.
                        __Friend__ = formatterResolver.GetFormatterWithVerify<global::Models.Friend>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.AddFriendRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.Friend = __Friend__;
            return __result;
        }
    }

    /// <summary>
    /// Uses the same two positions as AddFriendRspMsgFormatter, ErrorCode then Friend, so equal
    /// values give equal bytes; no type tag is written, and only the formatter the caller picks
    /// tells the two messages apart.
    /// </summary>
    public sealed class NotifyFriendAddedByMsgFormatter : IMessagePackFormatter<NotifyFriendAddedByMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyFriendAddedByMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // Position 0 is the int ErrorCode; position 1 is whatever the resolver's Friend
            // formatter writes.
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<global::Models.Friend>().Serialize(ref writer, value.Friend, options);
        }

        /// <summary>
        /// Nil input throws; missing trailing elements default to ErrorCode 0 and Friend null, and
        /// extra ones are skipped.
        /// </summary>
        public NotifyFriendAddedByMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            global::Models.Friend __Friend__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Friend__ = formatterResolver.GetFormatterWithVerify<global::Models.Friend>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyFriendAddedByMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.Friend = __Friend__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes RemoveFriendReqMsg as a one-element array holding FriendId.
    /// </summary>
    public sealed class RemoveFriendReqMsgFormatter : IMessagePackFormatter<RemoveFriendReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RemoveFriendReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // A negative FriendId such as -5 fits in one byte as a negative fixint, so the message
            // is still two bytes long, 0x91 then 0xFB.
            writer.Write(value.FriendId);
        }

        /// <summary>
        /// Only position 0 is used; an empty array produces FriendId 0, which the receiver cannot
        /// tell apart from an explicit 0.
        /// </summary>
        public RemoveFriendReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.RemoveFriendReqMsg();
            __result.FriendId = __FriendId__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes RemoveFriendRspMsg as ErrorCode at position 0 and FriendId at position 1, both plain
    /// ints.
    /// </summary>
    public sealed class RemoveFriendRspMsgFormatter : IMessagePackFormatter<RemoveFriendRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RemoveFriendRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // For ErrorCode 0 and FriendId 7 the whole output is three bytes: 0x92, 0x00, 0x07.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            writer.Write(value.FriendId);
        }

        /// <summary>
        /// Both positions hold ints, so a sender that wrote them in the opposite order would still
        /// parse without error but with the values exchanged; only position keeps them apart.
        /// </summary>
        public RemoveFriendRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __FriendId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // Reached only when the array has at least two elements; otherwise
                        // FriendId keeps its default of 0.
                        __FriendId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.RemoveFriendRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.FriendId = __FriendId__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes NotifyFriendRemovedByMsg as a one-element array with FriendId, the same bytes
    /// RemoveFriendReqMsgFormatter produces for the same id.
    /// </summary>
    public sealed class NotifyFriendRemovedByMsgFormatter : IMessagePackFormatter<NotifyFriendRemovedByMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyFriendRemovedByMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.FriendId);
        }

        /// <summary>
        /// Reads FriendId from position 0 and skips the rest; nil input throws and an empty array
        /// gives FriendId 0.
        /// </summary>
        public NotifyFriendRemovedByMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyFriendRemovedByMsg();
            __result.FriendId = __FriendId__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes AcceptAddFriendReqMsg as a one-element array holding FriendId.
    /// </summary>
    public sealed class AcceptAddFriendReqMsgFormatter : IMessagePackFormatter<AcceptAddFriendReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, AcceptAddFriendReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // FriendId 1000 is written as 0xCD 0x03 0xE8 after the header 0x91, because values
            // above 255 need the uint16 form.
            writer.Write(value.FriendId);
        }

        /// <summary>
        /// Same tolerant read as the other single-id requests: extra positions are skipped and a
        /// missing position 0 leaves FriendId 0.
        /// </summary>
        public AcceptAddFriendReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.AcceptAddFriendReqMsg();
            __result.FriendId = __FriendId__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes AcceptAddFriendRspMsg as ErrorCode at position 0 and FriendId at position 1.
    /// </summary>
    public sealed class AcceptAddFriendRspMsgFormatter : IMessagePackFormatter<AcceptAddFriendRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, AcceptAddFriendRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header promises two elements, so both following writes are required; dropping
            // one would leave the reader expecting a value that is not there.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            writer.Write(value.FriendId);
        }

        /// <summary>
        /// A one-element array yields the ErrorCode with FriendId 0; a longer array has its extra
        /// positions skipped.
        /// </summary>
        public AcceptAddFriendRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __FriendId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.AcceptAddFriendRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.FriendId = __FriendId__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes NotifyAddFriendAcceptedByMsg with the same ErrorCode-then-FriendId layout as the
    /// accept response.
    /// </summary>
    public sealed class NotifyAddFriendAcceptedByMsgFormatter : IMessagePackFormatter<NotifyAddFriendAcceptedByMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyAddFriendAcceptedByMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // For ErrorCode 3 and FriendId 12 the bytes are 0x92 0x03 0x0C.
            writer.Write(value.FriendId);
        }

        /// <summary>
        /// Reads ErrorCode from position 0 and FriendId from position 1, defaulting either to 0
        /// when the array is too short.
        /// </summary>
        public NotifyAddFriendAcceptedByMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __FriendId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyAddFriendAcceptedByMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.FriendId = __FriendId__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes RejectAddFriendReqMsg as FriendId at position 0 and the IsQuiet flag at position 1.
    /// </summary>
    public sealed class RejectAddFriendReqMsgFormatter : IMessagePackFormatter<RejectAddFriendReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RejectAddFriendReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.FriendId);
            // A bool is one byte, 0xC2 for false and 0xC3 for true, so FriendId 9 with IsQuiet
            // true is 0x92 0x09 0xC3.
            writer.Write(value.IsQuiet);
        }

        /// <summary>
        /// A sender that writes only FriendId produces a one-element array, which leaves IsQuiet at
        /// false here.
        /// </summary>
        public RejectAddFriendReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            bool __IsQuiet__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 1:
                        // ReadBoolean needs a MessagePack true or false at this position; an
                        // integer 0 or 1 is not accepted and throws, so the sender must write a
                        // real bool.
                        __IsQuiet__ = reader.ReadBoolean();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.RejectAddFriendReqMsg();
            __result.FriendId = __FriendId__;
            __result.IsQuiet = __IsQuiet__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes RejectAddFriendRspMsg as a three-element array: ErrorCode, FriendId, then IsQuiet.
    /// </summary>
    public sealed class RejectAddFriendRspMsgFormatter : IMessagePackFormatter<RejectAddFriendRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RejectAddFriendRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The three writes after this header must stay in this order to match cases 0, 1 and
            // 2; ErrorCode 0, FriendId 9 and IsQuiet false give 0x93 0x00 0x09 0xC2.
            writer.WriteArrayHeader(3);
            writer.Write(value.ErrorCode);
            writer.Write(value.FriendId);
            writer.Write(value.IsQuiet);
        }

        /// <summary>
        /// A two-element array fills ErrorCode and FriendId and leaves IsQuiet false; a fourth or
        /// later element is skipped.
        /// </summary>
        public RejectAddFriendRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __FriendId__ = default;
            bool __IsQuiet__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 2:
                        // Only a MessagePack bool is accepted at position 2; any other type code
                        // throws.
                        __IsQuiet__ = reader.ReadBoolean();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.RejectAddFriendRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.FriendId = __FriendId__;
            __result.IsQuiet = __IsQuiet__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes NotifyAddFriendRejectedByMsg with the same ErrorCode, FriendId, IsQuiet layout as
    /// the reject response, so the same values give the same bytes.
    /// </summary>
    public sealed class NotifyAddFriendRejectedByMsgFormatter : IMessagePackFormatter<NotifyAddFriendRejectedByMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyAddFriendRejectedByMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.ErrorCode);
            writer.Write(value.FriendId);
            writer.Write(value.IsQuiet);
        }

        /// <summary>
        /// Reads the three positions in order; too short an array leaves trailing fields at 0 or
        /// false, and nil input throws.
        /// </summary>
        public NotifyAddFriendRejectedByMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __FriendId__ = default;
            bool __IsQuiet__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __IsQuiet__ = reader.ReadBoolean();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyAddFriendRejectedByMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.FriendId = __FriendId__;
            __result.IsQuiet = __IsQuiet__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes ModifyFriendRemarkReqMsg as FriendId at position 0 and the Remark string at position
    /// 1.
    /// </summary>
    public sealed class ModifyFriendRemarkReqMsgFormatter : IMessagePackFormatter<ModifyFriendRemarkReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifyFriendRemarkReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.FriendId);
            // The resolver's string formatter writes nil for a null Remark and a UTF-8 str
            // otherwise, so a null remark and an empty one stay distinct on the wire.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Remark, options);
        }

        /// <summary>
        /// The string is read through the same resolver so that its encoding matches the writer's.
        /// </summary>
        public ModifyFriendRemarkReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            string __Remark__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 1:
                        // A nil element becomes a null Remark, and an array with no position 1
                        // also leaves it null, so the receiver cannot tell those two cases apart.
                        __Remark__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.ModifyFriendRemarkReqMsg();
            __result.FriendId = __FriendId__;
            __result.Remark = __Remark__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes ModifyFriendRemarkRspMsg as ErrorCode, FriendId, then Remark.
    /// </summary>
    public sealed class ModifyFriendRemarkRspMsgFormatter : IMessagePackFormatter<ModifyFriendRemarkRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifyFriendRemarkRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header promises three elements; the string written last still counts as exactly
            // one element, however long it is.
            writer.WriteArrayHeader(3);
            writer.Write(value.ErrorCode);
            writer.Write(value.FriendId);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Remark, options);
        }

        /// <summary>
        /// Reads ErrorCode and FriendId as ints and Remark through the string formatter; any
        /// missing trailing element keeps its default of 0 or null.
        /// </summary>
        public ModifyFriendRemarkRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __FriendId__ = default;
            string __Remark__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __Remark__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.ModifyFriendRemarkRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.FriendId = __FriendId__;
            __result.Remark = __Remark__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes SearchFriendsReqMsg as a one-element array holding the Condition string.
    /// </summary>
    public sealed class SearchFriendsReqMsgFormatter : IMessagePackFormatter<SearchFriendsReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, SearchFriendsReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // An empty Condition becomes a zero-length str (0xA0) and a null one becomes nil
            // (0xC0), so the whole message is two bytes in either case.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Condition, options);
        }

        /// <summary>
        /// Reads Condition from position 0; an empty array or a nil element both give a null
        /// Condition.
        /// </summary>
        public SearchFriendsReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __Condition__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __Condition__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.SearchFriendsReqMsg();
            __result.Condition = __Condition__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes SearchFriendsRspMsg as ErrorCode at position 0 and the list of FriendSearchResult at
    /// position 1.
    /// </summary>
    public sealed class SearchFriendsRspMsgFormatter : IMessagePackFormatter<SearchFriendsRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, SearchFriendsRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // The list is one element of this array; the resolver must be able to format both the
            // List and FriendSearchResult, or GetFormatterWithVerify throws.
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.FriendSearchResult>>().Serialize(ref writer, value.Results, options);
        }

        /// <summary>
        /// When only ErrorCode is present, Results stays null rather than becoming an empty list,
        /// so a receiver that iterates Results must check for null.
        /// </summary>
        public SearchFriendsRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            global::System.Collections.Generic.List<global::Models.FriendSearchResult> __Results__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The nested list formatter consumes all of the list's items, so the loop
                        // index advances by one no matter how many results arrive.
                        __Results__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.FriendSearchResult>>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.SearchFriendsRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.Results = __Results__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes TrackFriendReqMsg as a one-element array holding FriendId.
    /// </summary>
    public sealed class TrackFriendReqMsgFormatter : IMessagePackFormatter<TrackFriendReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TrackFriendReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // FriendId 127 is the largest value that still fits the one-byte positive fixint form;
            // 128 switches to 0xCC plus one byte.
            writer.Write(value.FriendId);
        }

        /// <summary>
        /// Position 0 becomes FriendId; missing gives 0, and anything after it is skipped.
        /// </summary>
        public TrackFriendReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.TrackFriendReqMsg();
            __result.FriendId = __FriendId__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes TrackFriendRspMsg as ErrorCode at position 0 and FriendId at position 1.
    /// </summary>
    public sealed class TrackFriendRspMsgFormatter : IMessagePackFormatter<TrackFriendRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TrackFriendRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // Write order here must match the case order in Deserialize below; both ints would
            // parse even if swapped, with the values silently exchanged.
            writer.Write(value.ErrorCode);
            writer.Write(value.FriendId);
        }

        /// <summary>
        /// Fields absent from a short array stay 0; extra elements are skipped.
        /// </summary>
        public TrackFriendRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __FriendId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.TrackFriendRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.FriendId = __FriendId__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes MakeFriendRelationReqMsg as FriendId at position 0 and the Relation value at
    /// position 1.
    /// </summary>
    public sealed class MakeFriendRelationReqMsgFormatter : IMessagePackFormatter<MakeFriendRelationReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, MakeFriendRelationReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.FriendId);
            // Relation is written by the resolver's FriendRelation formatter; its encoding is
            // whatever that formatter chooses, and this array only counts it as one element.
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Serialize(ref writer, value.Relation, options);
        }

        /// <summary>
        /// A one-element array leaves Relation at the default value of FriendRelation.
        /// </summary>
        public MakeFriendRelationReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            global::Models.FriendRelation __Relation__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The FriendRelation formatter reads exactly one element, keeping the loop
                        // index and the reader's position in step.
                        __Relation__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.MakeFriendRelationReqMsg();
            __result.FriendId = __FriendId__;
            __result.Relation = __Relation__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes MakeFriendRelationRspMsg as a four-element array: ErrorCode, FriendId, Relation,
    /// RelationState.
    /// </summary>
    public sealed class MakeFriendRelationRspMsgFormatter : IMessagePackFormatter<MakeFriendRelationRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, MakeFriendRelationRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The four values must be written in exactly this order to line up with cases 0 to 3
            // in Deserialize; Relation and RelationState are separate nested values, each counted
            // as one element.
            writer.WriteArrayHeader(4);
            writer.Write(value.ErrorCode);
            writer.Write(value.FriendId);
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Serialize(ref writer, value.Relation, options);
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Serialize(ref writer, value.RelationState, options);
        }

        /// <summary>
        /// Reads all four positions; an array of two fills only ErrorCode and FriendId, leaving
        /// Relation and RelationState at their default values.
        /// </summary>
        public MakeFriendRelationRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __FriendId__ = default;
            global::Models.FriendRelation __Relation__ = default;
            global::Models.FriendRelationState __RelationState__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __Relation__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        // RelationState comes from the resolver's FriendRelationState formatter,
                        // which must be registered in the receiving options just as in the sending
                        // ones.
                        __RelationState__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.MakeFriendRelationRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.FriendId = __FriendId__;
            __result.Relation = __Relation__;
            __result.RelationState = __RelationState__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes NotifyMakeFriendRelationByMsg as FriendId, Relation, RelationState; there is no
    /// ErrorCode, so every field sits one position earlier than in the make-relation response.
    /// </summary>
    public sealed class NotifyMakeFriendRelationByMsgFormatter : IMessagePackFormatter<NotifyMakeFriendRelationByMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyMakeFriendRelationByMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            // FriendId is at position 0 here, unlike the responses that start with ErrorCode;
            // bytes from this formatter read through MakeFriendRelationRspMsgFormatter would land
            // in the wrong fields.
            writer.Write(value.FriendId);
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Serialize(ref writer, value.Relation, options);
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Serialize(ref writer, value.RelationState, options);
        }

        /// <summary>
        /// Reads the three positions; too short an array keeps trailing fields at their defaults,
        /// and extra elements are skipped.
        /// </summary>
        public NotifyMakeFriendRelationByMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            global::Models.FriendRelation __Relation__ = default;
            global::Models.FriendRelationState __RelationState__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Relation__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __RelationState__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyMakeFriendRelationByMsg();
            __result.FriendId = __FriendId__;
            __result.Relation = __Relation__;
            __result.RelationState = __RelationState__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes AcceptFriendRelationReqMsg as a one-element array holding FriendId.
    /// </summary>
    public sealed class AcceptFriendRelationReqMsgFormatter : IMessagePackFormatter<AcceptFriendRelationReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, AcceptFriendRelationReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // As with the other single-id requests, the output for FriendId 3 is 0x91 0x03.
            writer.Write(value.FriendId);
        }

        /// <summary>
        /// Reads FriendId from position 0; an empty array gives 0.
        /// </summary>
        public AcceptFriendRelationReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.AcceptFriendRelationReqMsg();
            __result.FriendId = __FriendId__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes AcceptFriendRelationRspMsg with the same four positions as the make-relation
    /// response: ErrorCode, FriendId, Relation, RelationState.
    /// </summary>
    public sealed class AcceptFriendRelationRspMsgFormatter : IMessagePackFormatter<AcceptFriendRelationRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, AcceptFriendRelationRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Header and writes must agree on four; adding a field means raising this count and
            // adding a matching case in Deserialize at the next index.
            writer.WriteArrayHeader(4);
            writer.Write(value.ErrorCode);
            writer.Write(value.FriendId);
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Serialize(ref writer, value.Relation, options);
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Serialize(ref writer, value.RelationState, options);
        }

        /// <summary>
        /// An older three-element array would fill ErrorCode, FriendId and Relation and leave
        /// RelationState at its default.
        /// </summary>
        public AcceptFriendRelationRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __FriendId__ = default;
            global::Models.FriendRelation __Relation__ = default;
            global::Models.FriendRelationState __RelationState__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __Relation__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __RelationState__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.AcceptFriendRelationRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.FriendId = __FriendId__;
            __result.Relation = __Relation__;
            __result.RelationState = __RelationState__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes NotifyAcceptedFriendRelationByMsg as FriendId, Relation, RelationState, the same
    /// layout as the make-relation notification.
    /// </summary>
    public sealed class NotifyAcceptedFriendRelationByMsgFormatter : IMessagePackFormatter<NotifyAcceptedFriendRelationByMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyAcceptedFriendRelationByMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            // With no ErrorCode, FriendId is the first element, so this message's array always has
            // one element fewer than the accept response's.
            writer.Write(value.FriendId);
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Serialize(ref writer, value.Relation, options);
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Serialize(ref writer, value.RelationState, options);
        }

        /// <summary>
        /// Reads FriendId, then the two nested relation values through the resolver; missing ones
        /// keep their defaults.
        /// </summary>
        public NotifyAcceptedFriendRelationByMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            global::Models.FriendRelation __Relation__ = default;
            global::Models.FriendRelationState __RelationState__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Relation__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __RelationState__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyAcceptedFriendRelationByMsg();
            __result.FriendId = __FriendId__;
            __result.Relation = __Relation__;
            __result.RelationState = __RelationState__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes RejectFriendRelationReqMsg as a one-element array holding FriendId.
    /// </summary>
    public sealed class RejectFriendRelationReqMsgFormatter : IMessagePackFormatter<RejectFriendRelationReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RejectFriendRelationReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.FriendId);
        }

        /// <summary>
        /// Only position 0 matters; nil input throws, and an empty array yields FriendId 0.
        /// </summary>
        public RejectFriendRelationReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.RejectFriendRelationReqMsg();
            __result.FriendId = __FriendId__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes RejectFriendRelationRspMsg as ErrorCode, FriendId, RelationState; there is no
    /// Relation, so RelationState sits at position 2, not 3 as in the make and accept responses.
    /// </summary>
    public sealed class RejectFriendRelationRspMsgFormatter : IMessagePackFormatter<RejectFriendRelationRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RejectFriendRelationRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The three writes after this header match cases 0, 1 and 2; placing a Relation
            // between them would shift RelationState to a position this reader does not expect.
            writer.WriteArrayHeader(3);
            writer.Write(value.ErrorCode);
            writer.Write(value.FriendId);
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Serialize(ref writer, value.RelationState, options);
        }

        /// <summary>
        /// A two-element array leaves RelationState at its default; elements from position 3 on are
        /// skipped.
        /// </summary>
        public RejectFriendRelationRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __FriendId__ = default;
            global::Models.FriendRelationState __RelationState__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __RelationState__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.RejectFriendRelationRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.FriendId = __FriendId__;
            __result.RelationState = __RelationState__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes NotifyRejectedFriendRelationByMsg as FriendId at position 0 and RelationState at
    /// position 1.
    /// </summary>
    public sealed class NotifyRejectedFriendRelationByMsgFormatter : IMessagePackFormatter<NotifyRejectedFriendRelationByMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyRejectedFriendRelationByMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.FriendId);
            // RelationState is nested through the resolver and counts as the second and last
            // element.
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Serialize(ref writer, value.RelationState, options);
        }

        /// <summary>
        /// A one-element array fills FriendId and leaves RelationState at its default.
        /// </summary>
        public NotifyRejectedFriendRelationByMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            global::Models.FriendRelationState __RelationState__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __RelationState__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyRejectedFriendRelationByMsg();
            __result.FriendId = __FriendId__;
            __result.RelationState = __RelationState__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes RemoveFriendRelationReqMsg as a one-element array holding FriendId.
    /// </summary>
    public sealed class RemoveFriendRelationReqMsgFormatter : IMessagePackFormatter<RemoveFriendRelationReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RemoveFriendRelationReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.FriendId);
        }

        /// <summary>
        /// Reads FriendId from position 0; extra elements are skipped and an empty array gives 0.
        /// </summary>
        public RemoveFriendRelationReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.RemoveFriendRelationReqMsg();
            __result.FriendId = __FriendId__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes RemoveFriendRelationRspMsg with the same three positions as the reject-relation
    /// response: ErrorCode, FriendId, RelationState.
    /// </summary>
    public sealed class RemoveFriendRelationRspMsgFormatter : IMessagePackFormatter<RemoveFriendRelationRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RemoveFriendRelationRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Equal values give bytes identical to RejectFriendRelationRspMsgFormatter's, since no
            // type tag is written.
            writer.WriteArrayHeader(3);
            writer.Write(value.ErrorCode);
            writer.Write(value.FriendId);
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Serialize(ref writer, value.RelationState, options);
        }

        /// <summary>
        /// Missing trailing elements keep 0 or the RelationState default; nil input throws.
        /// </summary>
        public RemoveFriendRelationRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __FriendId__ = default;
            global::Models.FriendRelationState __RelationState__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __RelationState__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.RemoveFriendRelationRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.FriendId = __FriendId__;
            __result.RelationState = __RelationState__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes NotifyRemovedFriendRelationByMsg as FriendId at position 0 and RelationState at
    /// position 1.
    /// </summary>
    public sealed class NotifyRemovedFriendRelationByMsgFormatter : IMessagePackFormatter<NotifyRemovedFriendRelationByMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyRemovedFriendRelationByMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.FriendId);
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Serialize(ref writer, value.RelationState, options);
        }

        /// <summary>
        /// Same two-position read as the rejected-relation notification; a short array leaves
        /// RelationState at its default.
        /// </summary>
        public NotifyRemovedFriendRelationByMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            global::Models.FriendRelationState __RelationState__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __RelationState__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyRemovedFriendRelationByMsg();
            __result.FriendId = __FriendId__;
            __result.RelationState = __RelationState__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes NotifyFriendInfoChangedMsg as FriendId at position 0 and a nested PlayerInfo at
    /// position 1.
    /// </summary>
    public sealed class NotifyFriendInfoChangedMsgFormatter : IMessagePackFormatter<NotifyFriendInfoChangedMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyFriendInfoChangedMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.FriendId);
            // PlayerInfo's own fields are laid out by the resolver's PlayerInfo formatter; this
            // array sees the whole object as one element.
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.Info, options);
        }

        /// <summary>
        /// If only FriendId arrives, Info stays null, so a receiver must check it before use.
        /// </summary>
        public NotifyFriendInfoChangedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            global::Models.PlayerInfo __Info__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The PlayerInfo formatter consumes its whole nested value, so the loop
                        // reaches any later element at the right reader position.
                        __Info__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyFriendInfoChangedMsg();
            __result.FriendId = __FriendId__;
            __result.Info = __Info__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes NotifyFriendIntimacyChangedMsg as FriendId at position 0 and the Intimacy int at
    /// position 1.
    /// </summary>
    public sealed class NotifyFriendIntimacyChangedMsgFormatter : IMessagePackFormatter<NotifyFriendIntimacyChangedMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyFriendIntimacyChangedMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.FriendId);
            // Intimacy 200 exceeds the positive fixint range of 0 to 127, so it is written as 0xCC
            // 0xC8; with FriendId 5 the message is 0x92 0x05 0xCC 0xC8.
            writer.Write(value.Intimacy);
        }

        /// <summary>
        /// Both positions are ints, so only their order separates FriendId from Intimacy; a short
        /// array leaves Intimacy at 0.
        /// </summary>
        public NotifyFriendIntimacyChangedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FriendId__ = default;
            int __Intimacy__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Intimacy__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyFriendIntimacyChangedMsg();
            __result.FriendId = __FriendId__;
            __result.Intimacy = __Intimacy__;
            return __result;
        }
    }
}
