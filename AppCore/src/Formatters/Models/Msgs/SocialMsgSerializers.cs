/*
 * Converts social-feature message objects (GMNotifyMsg, chat, mail, block, complaint and rank
 * messages) to and from MessagePack arrays, with one formatter class per message type. Each
 * Serialize writes an array header with a fixed element count, then each property at a fixed
 * position. The matching Deserialize reads the header and walks the elements by position into
 * locals. Only after that does it build the message. Nested values such as strings, enums,
 * DateTime, lists and model types go to formatters looked up from options.Resolver, so that
 * resolver must supply them. Writer and reader must agree on every position, because no property
 * names are encoded.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes GMNotifyMsg as a two-element array: index 0 is Category and index 1 is Content, both
    /// strings.
    /// </summary>
    public sealed class GMNotifyMsgFormatter : IMessagePackFormatter<GMNotifyMsg>
    {
        /// <summary>
        /// Each string goes through the formatter that the resolver returns for System.String
        /// rather than a direct write. Null handling and any custom string encoding therefore come
        /// from that formatter.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, GMNotifyMsg value, MessagePackSerializerOptions options)
        {
            // The resolver is read once per call and reused for every nested formatter lookup in
            // this method.
            var formatterResolver = options.Resolver;
            // The header count must equal the number of values written after it. If a property is
            // added, both this count and the Deserialize switch need a new index, or the reader
            // would take the next value in the stream as the missing element.
            writer.WriteArrayHeader(2);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Category, options);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Content, options);
        }

        /// <summary>
        /// Accepts arrays of any length. A shorter one, such as a one-element array holding only
        /// Category, leaves Content null. A longer one has its extra elements skipped, so encodings
        /// with fewer or more trailing fields still read.
        /// </summary>
        public GMNotifyMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil in place of the whole array is consumed and rejected with
            // InvalidOperationException, so this method never returns null.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            // The element count comes from the input, not from the two properties this type knows,
            // and drives the loop below.
            var length = reader.ReadArrayHeader();
            // Locals start at default so that any index absent from the input keeps null.
            string __Category__ = default;
            string __Content__ = default;
            for (int i = 0; i < length; i++)
            {
                // The element index alone decides which property a value belongs to; no keys are
                // read.
                switch(i)
                {
                    case 0:
                        // The string formatter consumes exactly one element, so the reader is
                        // positioned at the start of index 1 when the next iteration runs.
                        __Category__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __Content__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    // Skip advances past one whole unknown element, including any nested array or
                    // map, keeping the reader aligned for the next index.
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The message is constructed only once every element of the array has been read and
            // assigned to locals.
            var __result = new global::Models.Msgs.GMNotifyMsg();
            __result.Category = __Category__;
            __result.Content = __Content__;
            return __result;
        }
    }

    /// <summary>
    /// Lays out SendChatToPlayerMsg as [ReceiverId, Content]: an int at index 0 and a string at
    /// index 1. For ReceiverId 42 and Content "hi", the output is a two-element array holding 42
    /// and then "hi".
    /// </summary>
    public sealed class SendChatToPlayerMsgFormatter : IMessagePackFormatter<SendChatToPlayerMsg>
    {
        public void Serialize(ref MessagePackWriter writer, SendChatToPlayerMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // The int is written directly in MessagePack's most compact integer form, so a small
            // id such as 42 takes a single byte. No resolver lookup is involved.
            writer.Write(value.ReceiverId);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Content, options);
        }

        /// <summary>
        /// A one-element input [42] yields ReceiverId 42 and Content null. An empty array yields
        /// ReceiverId 0, which looks the same as a real id of 0.
        /// </summary>
        public SendChatToPlayerMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ReceiverId__ = default;
            string __Content__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // ReadInt32 accepts any MessagePack integer encoding whose value fits an
                        // int. It throws for anything else, such as a string or a value above
                        // int.MaxValue.
                        __ReceiverId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Content__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.SendChatToPlayerMsg();
            __result.ReceiverId = __ReceiverId__;
            __result.Content = __Content__;
            return __result;
        }
    }

    /// <summary>
    /// Carries only the Content string, at index 0 of a one-element array. The bytes match those of
    /// SendChatToWorldMsg, so the encoding alone does not say which of the two types it holds.
    /// </summary>
    public sealed class SendChatToRoomMsgFormatter : IMessagePackFormatter<SendChatToRoomMsg>
    {
        public void Serialize(ref MessagePackWriter writer, SendChatToRoomMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Content, options);
        }

        /// <summary>
        /// Reading ["hello"] gives Content "hello". Reading [] leaves Content null. Any elements
        /// after index 0 are skipped.
        /// </summary>
        public SendChatToRoomMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __Content__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __Content__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.SendChatToRoomMsg();
            __result.Content = __Content__;
            return __result;
        }
    }

    /// <summary>
    /// Uses the same one-element layout as the room message, with Content at index 0.
    /// </summary>
    public sealed class SendChatToWorldMsgFormatter : IMessagePackFormatter<SendChatToWorldMsg>
    {
        public void Serialize(ref MessagePackWriter writer, SendChatToWorldMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Content, options);
        }

        /// <summary>
        /// A nil at index 0, as opposed to a nil in place of the whole array, goes to the
        /// resolver's string formatter instead of triggering the exception below.
        /// </summary>
        public SendChatToWorldMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __Content__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __Content__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.SendChatToWorldMsg();
            __result.Content = __Content__;
            return __result;
        }
    }

    /// <summary>
    /// Wraps a single ChatMessage at index 0. The inner layout of that message is decided entirely
    /// by the formatter the resolver returns for Models.ChatMessage; this class adds only the
    /// enclosing one-element array.
    /// </summary>
    public sealed class ReceiveChatMessageMsgFormatter : IMessagePackFormatter<ReceiveChatMessageMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ReceiveChatMessageMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // GetFormatterWithVerify throws when the resolver has no formatter for ChatMessage, so
            // both directions fail unless the resolver covers that type.
            formatterResolver.GetFormatterWithVerify<global::Models.ChatMessage>().Serialize(ref writer, value.Message, options);
        }

        /// <summary>
        /// The nested ChatMessage is read in one call that consumes its whole encoded value. This
        /// leaves the reader at index 1 or at the end of the array.
        /// </summary>
        public ReceiveChatMessageMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            global::Models.ChatMessage __Message__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __Message__ = formatterResolver.GetFormatterWithVerify<global::Models.ChatMessage>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.ReceiveChatMessageMsg();
            __result.Message = __Message__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes SendChatFailMsg as a one-element array holding the ErrorCode int.
    /// </summary>
    public sealed class SendChatFailMsgFormatter : IMessagePackFormatter<SendChatFailMsg>
    {
        public void Serialize(ref MessagePackWriter writer, SendChatFailMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // For ErrorCode 3, the whole message is two bytes: a one-element array header followed
            // by the integer 3 in its single-byte form.
            writer.Write(value.ErrorCode);
        }

        /// <summary>
        /// Only index 0 is read, with ReadInt32. A negative code such as -1 reads back unchanged
        /// because signed integer encodings are accepted.
        /// </summary>
        public SendChatFailMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
            var __result = new global::Models.Msgs.SendChatFailMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes RemoveMailReqMsg as [MailId]. ReadMailReqMsg and TakeMailAttachmentsReqMsg use the
    /// same one-int layout, so the same bytes decode under any of the three.
    /// </summary>
    public sealed class RemoveMailReqMsgFormatter : IMessagePackFormatter<RemoveMailReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RemoveMailReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.MailId);
        }

        /// <summary>
        /// Index 0 is read as a 32-bit int. A MailId encoded as a 64-bit value larger than
        /// int.MaxValue makes ReadInt32 throw rather than truncate.
        /// </summary>
        public RemoveMailReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __MailId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __MailId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.RemoveMailReqMsg();
            __result.MailId = __MailId__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes RemoveMailRspMsg as [ErrorCode, MailId], with the error code first and the mail id
    /// at index 1.
    /// </summary>
    public sealed class RemoveMailRspMsgFormatter : IMessagePackFormatter<RemoveMailRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RemoveMailRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Both values are plain ints. If these two writes were swapped, Deserialize would
            // still read a valid array but would assign ErrorCode and MailId the wrong way round
            // without any error.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            writer.Write(value.MailId);
        }

        /// <summary>
        /// A one-element input [5] sets ErrorCode 5 and leaves MailId 0.
        /// </summary>
        public RemoveMailRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __MailId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __MailId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.RemoveMailRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.MailId = __MailId__;
            return __result;
        }
    }

    /// <summary>
    /// Uses the same single-int array as the remove request, with MailId at index 0.
    /// </summary>
    public sealed class ReadMailReqMsgFormatter : IMessagePackFormatter<ReadMailReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ReadMailReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.MailId);
        }

        /// <summary>
        /// Elements past index 0 are skipped, so an input with appended fields still yields the
        /// MailId.
        /// </summary>
        public ReadMailReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __MailId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __MailId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.ReadMailReqMsg();
            __result.MailId = __MailId__;
            return __result;
        }
    }

    /// <summary>
    /// Two ints, ErrorCode at index 0 and MailId at index 1, the same shape as the remove and
    /// take-attachments responses.
    /// </summary>
    public sealed class ReadMailRspMsgFormatter : IMessagePackFormatter<ReadMailRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ReadMailRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            writer.Write(value.MailId);
        }

        /// <summary>
        /// Both locals start at 0, so an empty array reads as ErrorCode 0 and MailId 0.
        /// </summary>
        public ReadMailRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __MailId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __MailId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.ReadMailRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.MailId = __MailId__;
            return __result;
        }
    }

    /// <summary>
    /// One-element array carrying the MailId int at index 0.
    /// </summary>
    public sealed class TakeMailAttachmentsReqMsgFormatter : IMessagePackFormatter<TakeMailAttachmentsReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TakeMailAttachmentsReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.MailId);
        }

        /// <summary>
        /// Reading [12] sets MailId 12. Reading a nil instead of an array throws before any field
        /// is touched.
        /// </summary>
        public TakeMailAttachmentsReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __MailId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __MailId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.TakeMailAttachmentsReqMsg();
            __result.MailId = __MailId__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes TakeMailAttachmentsRspMsg as [ErrorCode, MailId], two ints written directly without
    /// the resolver.
    /// </summary>
    public sealed class TakeMailAttachmentsRspMsgFormatter : IMessagePackFormatter<TakeMailAttachmentsRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TakeMailAttachmentsRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            writer.Write(value.MailId);
        }

        /// <summary>
        /// Reading [0, 17, "x"] sets ErrorCode 0 and MailId 17, and the string at index 2 is
        /// skipped.
        /// </summary>
        public TakeMailAttachmentsRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __MailId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __MailId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.TakeMailAttachmentsRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.MailId = __MailId__;
            return __result;
        }
    }

    /// <summary>
    /// Three elements: Type (a WorldNotificationType) at index 0, Content at index 1 and AddTime at
    /// index 2. Type and AddTime go through resolver formatters, so their encoded form depends on
    /// the resolver in options.
    /// </summary>
    public sealed class ReceiveWorldNotificationMsgFormatter : IMessagePackFormatter<ReceiveWorldNotificationMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ReceiveWorldNotificationMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            // The enum is not written with writer.Write. The resolver's formatter for
            // WorldNotificationType decides its encoding, and the reading side needs a resolver
            // that decodes it the same way.
            formatterResolver.GetFormatterWithVerify<global::Models.WorldNotificationType>().Serialize(ref writer, value.Type, options);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Content, options);
            // The DateTime formatter chosen by the resolver decides how AddTime is encoded, so
            // sender and receiver need matching resolvers for the value to round-trip.
            formatterResolver.GetFormatterWithVerify<System.DateTime>().Serialize(ref writer, value.AddTime, options);
        }

        /// <summary>
        /// A two-element input leaves AddTime at default(DateTime), which is DateTime.MinValue. A
        /// one-element input also leaves Content null.
        /// </summary>
        public ReceiveWorldNotificationMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            global::Models.WorldNotificationType __Type__ = default;
            string __Content__ = default;
            System.DateTime __AddTime__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __Type__ = formatterResolver.GetFormatterWithVerify<global::Models.WorldNotificationType>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __Content__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __AddTime__ = formatterResolver.GetFormatterWithVerify<System.DateTime>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.ReceiveWorldNotificationMsg();
            __result.Type = __Type__;
            __result.Content = __Content__;
            __result.AddTime = __AddTime__;
            return __result;
        }
    }

    /// <summary>
    /// Wraps the whole Blocks list as one element at index 0. The resolver's list formatter writes
    /// its own inner array, with each Block encoded by the Block formatter.
    /// </summary>
    public sealed class NotifyInitBlocksMsgFormatter : IMessagePackFormatter<NotifyInitBlocksMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyInitBlocksMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The list, null or not, is handed straight to the resolver's list formatter, which
            // decides how it is written.
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Block>>().Serialize(ref writer, value.Blocks, options);
        }

        /// <summary>
        /// An empty outer array leaves Blocks null rather than an empty list, so a reader can see
        /// null here.
        /// </summary>
        public NotifyInitBlocksMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            global::System.Collections.Generic.List<global::Models.Block> __Blocks__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __Blocks__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Block>>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyInitBlocksMsg();
            __result.Blocks = __Blocks__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes AddBlockReqMsg as [BlockId], a single int.
    /// </summary>
    public sealed class AddBlockReqMsgFormatter : IMessagePackFormatter<AddBlockReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, AddBlockReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.BlockId);
        }

        /// <summary>
        /// Reading [8] sets BlockId 8. An empty array gives BlockId 0.
        /// </summary>
        public AddBlockReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __BlockId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __BlockId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.AddBlockReqMsg();
            __result.BlockId = __BlockId__;
            return __result;
        }
    }

    /// <summary>
    /// ErrorCode sits at index 0, followed by a nested Block at index 1 that the resolver's Block
    /// formatter encodes.
    /// </summary>
    public sealed class AddBlockRspMsgFormatter : IMessagePackFormatter<AddBlockRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, AddBlockRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // The inner layout of Block is independent of this array, which fixes only its
            // position at index 1.
            formatterResolver.GetFormatterWithVerify<global::Models.Block>().Serialize(ref writer, value.Block, options);
        }

        /// <summary>
        /// A response read as [4] has ErrorCode 4 and Block left at default(Models.Block), because
        /// index 1 is absent.
        /// </summary>
        public AddBlockRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            global::Models.Block __Block__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Block__ = formatterResolver.GetFormatterWithVerify<global::Models.Block>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.AddBlockRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.Block = __Block__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes RemoveBlockReqMsg as [BlockId]. These are the same bytes as AddBlockReqMsg, so only
    /// the selected formatter tells the two apart.
    /// </summary>
    public sealed class RemoveBlockReqMsgFormatter : IMessagePackFormatter<RemoveBlockReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RemoveBlockReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.BlockId);
        }

        /// <summary>
        /// Extra elements after BlockId are skipped, and a missing one leaves BlockId 0.
        /// </summary>
        public RemoveBlockReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __BlockId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __BlockId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.RemoveBlockReqMsg();
            __result.BlockId = __BlockId__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes RemoveBlockRspMsg as [ErrorCode, BlockId], two ints written directly.
    /// </summary>
    public sealed class RemoveBlockRspMsgFormatter : IMessagePackFormatter<RemoveBlockRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RemoveBlockRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            writer.Write(value.BlockId);
        }

        /// <summary>
        /// An input of [0, 9] yields ErrorCode 0 and BlockId 9.
        /// </summary>
        public RemoveBlockRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __BlockId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __BlockId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.RemoveBlockRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.BlockId = __BlockId__;
            return __result;
        }
    }

    /// <summary>
    /// BlockId is an int at index 0, followed by a PlayerInfo at index 1 that the resolver's
    /// PlayerInfo formatter writes.
    /// </summary>
    public sealed class NotifyBlockInfoChangedMsgFormatter : IMessagePackFormatter<NotifyBlockInfoChangedMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyBlockInfoChangedMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.BlockId);
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.Info, options);
        }

        /// <summary>
        /// The int is read directly, while PlayerInfo is read through the resolver. If index 0
        /// holds something other than an integer, ReadInt32 throws before PlayerInfo is reached.
        /// </summary>
        public NotifyBlockInfoChangedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __BlockId__ = default;
            global::Models.PlayerInfo __Info__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __BlockId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Info__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyBlockInfoChangedMsg();
            __result.BlockId = __BlockId__;
            __result.Info = __Info__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes ComplainReqMsg as [TargetId, Reason, Remark]: an int, a ComplainReason enum encoded
    /// by the resolver, and a string.
    /// </summary>
    public sealed class ComplainReqMsgFormatter : IMessagePackFormatter<ComplainReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ComplainReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.TargetId);
            formatterResolver.GetFormatterWithVerify<global::Models.ComplainReason>().Serialize(ref writer, value.Reason, options);
            // Remark is last, so a two-element input decodes with Remark null and the other two
            // fields intact.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Remark, options);
        }

        /// <summary>
        /// When index 1 is missing, Reason stays at default(ComplainReason), the enum's zero value.
        /// </summary>
        public ComplainReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __TargetId__ = default;
            global::Models.ComplainReason __Reason__ = default;
            string __Remark__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __TargetId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Reason__ = formatterResolver.GetFormatterWithVerify<global::Models.ComplainReason>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __Remark__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.ComplainReqMsg();
            __result.TargetId = __TargetId__;
            __result.Reason = __Reason__;
            __result.Remark = __Remark__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes ComplainRspMsg as [ErrorCode, TargetId, Reason]. There is no Remark, and the enum
    /// sits at index 2 instead of index 1 as in the request.
    /// </summary>
    public sealed class ComplainRspMsgFormatter : IMessagePackFormatter<ComplainRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ComplainRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.ErrorCode);
            writer.Write(value.TargetId);
            formatterResolver.GetFormatterWithVerify<global::Models.ComplainReason>().Serialize(ref writer, value.Reason, options);
        }

        /// <summary>
        /// The positions differ from the request's layout, so a request encoding is not readable as
        /// a response even though both have three elements.
        /// </summary>
        public ComplainRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __TargetId__ = default;
            global::Models.ComplainReason __Reason__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __TargetId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __Reason__ = formatterResolver.GetFormatterWithVerify<global::Models.ComplainReason>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.ComplainRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.TargetId = __TargetId__;
            __result.Reason = __Reason__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes GetScoreRanksReqMsg as [Type, ChangeTag]: a ScoreRankType enum through the resolver
    /// and a 64-bit ChangeTag written directly.
    /// </summary>
    public sealed class GetScoreRanksReqMsgFormatter : IMessagePackFormatter<GetScoreRanksReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, GetScoreRanksReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            formatterResolver.GetFormatterWithVerify<global::Models.ScoreRankType>().Serialize(ref writer, value.Type, options);
            // ChangeTag is a long, but the writer still uses the shortest integer form. A tag of 0
            // takes one byte, while values beyond the int range take up to nine.
            writer.Write(value.ChangeTag);
        }

        /// <summary>
        /// ChangeTag is read with ReadInt64, which accepts any integer width. An empty array leaves
        /// Type at its zero value and ChangeTag at 0.
        /// </summary>
        public GetScoreRanksReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            global::Models.ScoreRankType __Type__ = default;
            long __ChangeTag__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __Type__ = formatterResolver.GetFormatterWithVerify<global::Models.ScoreRankType>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __ChangeTag__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.GetScoreRanksReqMsg();
            __result.Type = __Type__;
            __result.ChangeTag = __ChangeTag__;
            return __result;
        }
    }

    /// <summary>
    /// Five elements: ErrorCode at 0, Type at 1, Ranks (a list of ScoreRank) at 2, MyRank (a single
    /// ScoreRank) at 3 and ChangeTag at 4. The same ScoreRank formatter encodes entries inside
    /// Ranks and the lone MyRank.
    /// </summary>
    public sealed class GetScoreRanksRspMsgFormatter : IMessagePackFormatter<GetScoreRanksRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, GetScoreRanksRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The count 5 must match the five values written below. Writing fewer would make the
            // reader take the following data as the missing elements.
            writer.WriteArrayHeader(5);
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<global::Models.ScoreRankType>().Serialize(ref writer, value.Type, options);
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.ScoreRank>>().Serialize(ref writer, value.Ranks, options);
            formatterResolver.GetFormatterWithVerify<global::Models.ScoreRank>().Serialize(ref writer, value.MyRank, options);
            writer.Write(value.ChangeTag);
        }

        /// <summary>
        /// Elements are read in index order, so Ranks is fully decoded before MyRank starts. An
        /// input of three elements yields MyRank at its default and ChangeTag 0.
        /// </summary>
        public GetScoreRanksRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            global::Models.ScoreRankType __Type__ = default;
            global::System.Collections.Generic.List<global::Models.ScoreRank> __Ranks__ = default;
            global::Models.ScoreRank __MyRank__ = default;
            long __ChangeTag__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Type__ = formatterResolver.GetFormatterWithVerify<global::Models.ScoreRankType>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __Ranks__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.ScoreRank>>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __MyRank__ = formatterResolver.GetFormatterWithVerify<global::Models.ScoreRank>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __ChangeTag__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.GetScoreRanksRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.Type = __Type__;
            __result.Ranks = __Ranks__;
            __result.MyRank = __MyRank__;
            __result.ChangeTag = __ChangeTag__;
            return __result;
        }
    }

    /// <summary>
    /// Same two-element shape as the score-rank request, except that index 0 uses the
    /// DivisionRankType formatter.
    /// </summary>
    public sealed class GetDivisionRanksReqMsgFormatter : IMessagePackFormatter<GetDivisionRanksReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, GetDivisionRanksReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            formatterResolver.GetFormatterWithVerify<global::Models.DivisionRankType>().Serialize(ref writer, value.Type, options);
            writer.Write(value.ChangeTag);
        }

        /// <summary>
        /// ChangeTag at index 1 is read as a 64-bit integer, and a missing one leaves 0.
        /// </summary>
        public GetDivisionRanksReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            global::Models.DivisionRankType __Type__ = default;
            long __ChangeTag__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __Type__ = formatterResolver.GetFormatterWithVerify<global::Models.DivisionRankType>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __ChangeTag__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.GetDivisionRanksReqMsg();
            __result.Type = __Type__;
            __result.ChangeTag = __ChangeTag__;
            return __result;
        }
    }

    /// <summary>
    /// Five elements in the same order as the score-rank response: ErrorCode, Type (a
    /// DivisionRankType), Ranks (a list of DivisionRank), MyRank and ChangeTag.
    /// </summary>
    public sealed class GetDivisionRanksRspMsgFormatter : IMessagePackFormatter<GetDivisionRanksRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, GetDivisionRanksRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(5);
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<global::Models.DivisionRankType>().Serialize(ref writer, value.Type, options);
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.DivisionRank>>().Serialize(ref writer, value.Ranks, options);
            formatterResolver.GetFormatterWithVerify<global::Models.DivisionRank>().Serialize(ref writer, value.MyRank, options);
            writer.Write(value.ChangeTag);
        }

        /// <summary>
        /// Elements after index 4 are skipped, so an input with a sixth field still decodes. The
        /// five known properties are assigned only after the loop ends.
        /// </summary>
        public GetDivisionRanksRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            global::Models.DivisionRankType __Type__ = default;
            global::System.Collections.Generic.List<global::Models.DivisionRank> __Ranks__ = default;
            global::Models.DivisionRank __MyRank__ = default;
            long __ChangeTag__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Type__ = formatterResolver.GetFormatterWithVerify<global::Models.DivisionRankType>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __Ranks__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.DivisionRank>>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __MyRank__ = formatterResolver.GetFormatterWithVerify<global::Models.DivisionRank>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __ChangeTag__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.GetDivisionRanksRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.Type = __Type__;
            __result.Ranks = __Ranks__;
            __result.MyRank = __MyRank__;
            __result.ChangeTag = __ChangeTag__;
            return __result;
        }
    }
}
