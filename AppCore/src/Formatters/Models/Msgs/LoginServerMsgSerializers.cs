/*
 * Converts each message type in this set to and from a MessagePack array in which a field is
 * identified by its position, not by a key name. Each formatter's Serialize writes an array header
 * giving the field count and then writes the fields in a fixed order. Its Deserialize reads the
 * header, walks the elements by index into typed locals, and builds the message object only at the
 * end. Strings, players, sync data, line points and point lists are written and read by whatever
 * formatter the options' resolver supplies, so those nested layouts are defined elsewhere. Both
 * sides rely on the same index order, so a field's position is its identity on the wire.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes ModifyPasswordReqMsg as the five-element array [PlatformId, Account, OldPassword,
    /// NewPassword, AuthCode]. Serialize and Deserialize must keep this order in step, because a
    /// reader assigns values purely by position.
    /// </summary>
    public sealed class ModifyPasswordReqMsgFormatter : IMessagePackFormatter<ModifyPasswordReqMsg>
    {
        /// <summary>
        /// Writes the header first and then the five fields in index order. The integer is written
        /// directly and each string goes through the resolver's string formatter.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, ModifyPasswordReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header count must equal the number of values written after it. If it is larger
            // or smaller, the receiving reader loses its place and misreads every value that
            // follows in the stream.
            writer.WriteArrayHeader(5);
            // Write(int) chooses the smallest MessagePack integer encoding. For example,
            // PlatformId 5 becomes a single positive fixint byte, while 70000 takes a marker byte
            // plus four bytes.
            writer.Write(value.PlatformId);
            // GetFormatterWithVerify throws if the resolver has no formatter for string. Any null
            // handling for Account comes from that string formatter, not from this method.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Account, options);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.OldPassword, options);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.NewPassword, options);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.AuthCode, options);
        }

        /// <summary>
        /// Reads an array of any length. Positions 0 to 4 map to the five fields, and anything
        /// beyond is discarded.
        /// </summary>
        public ModifyPasswordReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil token where the message should be throws instead of producing a null message.
            // TryReadNil consumes the nil only when one is present, so a normal array header is
            // still there to read.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            // The header length alone controls the loop. The method never compares it with 5, so
            // both shorter and longer arrays are accepted.
            var length = reader.ReadArrayHeader();
            // Every field starts at its default, so trailing fields a sender omits stay empty. For
            // example, a three-element array sets PlatformId, Account and OldPassword, while
            // NewPassword and AuthCode remain null.
            int __PlatformId__ = default;
            string __Account__ = default;
            string __OldPassword__ = default;
            string __NewPassword__ = default;
            string __AuthCode__ = default;
            // The loop index is the field position. Each case reads exactly one element, which
            // keeps the reader aligned for the next index.
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // ReadInt32 accepts any integer encoding whose value fits in an int. A
                        // value outside int range makes the reader throw.
                        __PlatformId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Account__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __OldPassword__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __NewPassword__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __AuthCode__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements past index 4 are skipped whole, including any nested content. A
                        // sender that appends new trailing fields can therefore still be read
                        // here.
                        reader.Skip();
                        break;
                }
            }
            // The message object is created only after all elements are read. A read failure
            // partway through throws before any partially filled message exists.
            var __result = new global::Models.Msgs.ModifyPasswordReqMsg();
            __result.PlatformId = __PlatformId__;
            __result.Account = __Account__;
            __result.OldPassword = __OldPassword__;
            __result.NewPassword = __NewPassword__;
            __result.AuthCode = __AuthCode__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes ModifyPasswordRspMsg as [ErrorCode, Password], with the integer at position 0 and
    /// the string at position 1.
    /// </summary>
    public sealed class ModifyPasswordRspMsgFormatter : IMessagePackFormatter<ModifyPasswordRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifyPasswordRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The count of two matches the two writes below it. Adding a field means raising this
            // number and appending the write at the end.
            writer.WriteArrayHeader(2);
            // ErrorCode uses the compact integer encoding. For example, 0 is written as the single
            // byte of a positive fixint.
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Password, options);
        }

        public ModifyPasswordRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            // With an empty array the loop never runs, and the result carries ErrorCode 0 and a
            // null Password.
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            string __Password__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Password__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements after Password are skipped, so a longer response array from a
                        // newer sender still yields these two fields.
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.ModifyPasswordRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.Password = __Password__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes AuthenticateRealNameReqMsg as [Name, IdCard]. Both elements are strings handled by
    /// the resolver's string formatter.
    /// </summary>
    public sealed class AuthenticateRealNameReqMsgFormatter : IMessagePackFormatter<AuthenticateRealNameReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, AuthenticateRealNameReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Two elements follow, Name first. Swapping the order of the two writes would silently
            // swap the fields on the receiving side, because both are strings and no type check
            // would catch it.
            writer.WriteArrayHeader(2);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Name, options);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.IdCard, options);
        }

        public AuthenticateRealNameReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            // A one-element array fills Name and leaves IdCard null.
            var length = reader.ReadArrayHeader();
            string __Name__ = default;
            string __IdCard__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __Name__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __IdCard__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Extra elements beyond IdCard are stepped over without being read into
                        // any field.
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.AuthenticateRealNameReqMsg();
            __result.Name = __Name__;
            __result.IdCard = __IdCard__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes AuthenticateRealNameRspMsg as [ErrorCode, IsRealName, Age,
    /// AntiAddictionRemainingTime, Message]. The fourth element is a 64-bit integer and the last is
    /// a string.
    /// </summary>
    public sealed class AuthenticateRealNameRspMsgFormatter : IMessagePackFormatter<AuthenticateRealNameRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, AuthenticateRealNameRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Five values follow. Their order and types must match the case indices in Deserialize
            // below.
            writer.WriteArrayHeader(5);
            writer.Write(value.ErrorCode);
            // The bool is written as a single true or false byte, which ReadBoolean expects at
            // index 1.
            writer.Write(value.IsRealName);
            writer.Write(value.Age);
            // The long still uses the compact encoding. For example, 3600 is written as a uint16
            // with a marker byte, not as a full eight-byte value.
            writer.Write(value.AntiAddictionRemainingTime);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Message, options);
        }

        public AuthenticateRealNameRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            bool __IsRealName__ = default;
            int __Age__ = default;
            // The local is a long to match the ReadInt64 below. Reading this position as an int
            // would throw for values outside int range.
            long __AntiAddictionRemainingTime__ = default;
            string __Message__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // ReadBoolean requires a boolean token. An integer such as 1 at this
                        // position makes the reader throw instead of being treated as true.
                        __IsRealName__ = reader.ReadBoolean();
                        break;
                    case 2:
                        __Age__ = reader.ReadInt32();
                        break;
                    case 3:
                        // Accepts any integer encoding whose value fits in a long.
                        __AntiAddictionRemainingTime__ = reader.ReadInt64();
                        break;
                    case 4:
                        __Message__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Positions after Message are skipped, so the five known fields are read
                        // regardless of how many trailing elements follow.
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.AuthenticateRealNameRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.IsRealName = __IsRealName__;
            __result.Age = __Age__;
            __result.AntiAddictionRemainingTime = __AntiAddictionRemainingTime__;
            __result.Message = __Message__;
            return __result;
        }
    }

    /// <summary>
    /// QuitFightReqMsg has no fields on the wire and is encoded as an empty array.
    /// </summary>
    public sealed class QuitFightReqMsgFormatter : IMessagePackFormatter<QuitFightReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, QuitFightReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // A zero-count header is the entire payload, one fixarray byte, and no field writes
            // follow.
            writer.WriteArrayHeader(0);
        }

        public QuitFightReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            // The header is still read, so the reader moves past the whole array even when it is
            // not empty.
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                // Every element is skipped, so an array of any length deserializes to a new
                // message with no fields set.
                reader.Skip();
            }
            var __result = new global::Models.Msgs.QuitFightReqMsg();
            return __result;
        }
    }

    /// <summary>
    /// Encodes QuitFightRspMsg as [ErrorCode, MapName].
    /// </summary>
    public sealed class QuitFightRspMsgFormatter : IMessagePackFormatter<QuitFightRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, QuitFightRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Two values follow: the integer and then the string.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.MapName, options);
        }

        public QuitFightRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            // MapName stays null when the array has fewer than two elements. For example, [7]
            // yields ErrorCode 7 and a null MapName.
            string __MapName__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __MapName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Trailing elements beyond MapName are skipped.
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.QuitFightRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.MapName = __MapName__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes NotifyQuitFightMsg as a one-element array holding MapName. The name is wrapped in an
    /// array rather than written bare, so the array framing stays the same as in the other
    /// formatters here.
    /// </summary>
    public sealed class NotifyQuitFightMsgFormatter : IMessagePackFormatter<NotifyQuitFightMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyQuitFightMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header of one is needed even for a single field, because Deserialize always
            // reads an array header first.
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.MapName, options);
        }

        public NotifyQuitFightMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
                        __MapName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Anything after MapName is skipped.
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyQuitFightMsg();
            __result.MapName = __MapName__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes NotifyEnterFightMsg as [Player]. The player's own layout is produced by the
    /// Models.Player formatter that the resolver supplies.
    /// </summary>
    public sealed class NotifyEnterFightMsgFormatter : IMessagePackFormatter<NotifyEnterFightMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyEnterFightMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Position 0 holds the whole nested Player encoding, however many bytes that takes.
            writer.WriteArrayHeader(1);
            // Nothing here checks Player for null. The resolver's Player formatter decides what a
            // null player becomes on the wire.
            formatterResolver.GetFormatterWithVerify<global::Models.Player>().Serialize(ref writer, value.Player, options);
        }

        public NotifyEnterFightMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            global::Models.Player __Player__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The nested formatter reads exactly one element, leaving the reader
                        // positioned for the next index.
                        __Player__ = formatterResolver.GetFormatterWithVerify<global::Models.Player>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyEnterFightMsg();
            __result.Player = __Player__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes NotifyLeaveFightMsg as [UserId], a single int.
    /// </summary>
    public sealed class NotifyLeaveFightMsgFormatter : IMessagePackFormatter<NotifyLeaveFightMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyLeaveFightMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // UserId is written with the compact integer encoding. For example, 42 takes one byte.
            writer.Write(value.UserId);
        }

        public NotifyLeaveFightMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // An empty array leaves UserId at 0.
            int __UserId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __UserId__ = reader.ReadInt32();
                        break;
                    default:
                        // Elements after UserId are skipped.
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyLeaveFightMsg();
            __result.UserId = __UserId__;
            return __result;
        }
    }

    /// <summary>
    /// ReportReadyMsg has no fields and is written as an empty array, like QuitFightReqMsg.
    /// </summary>
    public sealed class ReportReadyMsgFormatter : IMessagePackFormatter<ReportReadyMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ReportReadyMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The entire encoded message is this zero-count header.
            writer.WriteArrayHeader(0);
        }

        public ReportReadyMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                // Each element is discarded, and the returned message depends only on the
                // constructor.
                reader.Skip();
            }
            var __result = new global::Models.Msgs.ReportReadyMsg();
            return __result;
        }
    }

    /// <summary>
    /// Encodes RestoreSyncDataMsg as [Data], where Data is a FightSyncData whose layout comes from
    /// the resolver's formatter for that type.
    /// </summary>
    public sealed class RestoreSyncDataMsgFormatter : IMessagePackFormatter<RestoreSyncDataMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RestoreSyncDataMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The nested sync data takes one outer element, however large it is.
            formatterResolver.GetFormatterWithVerify<global::Models.FightSyncData>().Serialize(ref writer, value.Data, options);
        }

        public RestoreSyncDataMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Data stays at its default when the array is empty.
            global::Models.FightSyncData __Data__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __Data__ = formatterResolver.GetFormatterWithVerify<global::Models.FightSyncData>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements after Data are skipped.
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.RestoreSyncDataMsg();
            __result.Data = __Data__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes NotifyStateChangedMsg as [StateId, RemainingTime]. StateId is an int and
    /// RemainingTime is a long.
    /// </summary>
    public sealed class NotifyStateChangedMsgFormatter : IMessagePackFormatter<NotifyStateChangedMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyStateChangedMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.StateId);
            // RemainingTime is written compactly. Small values take only a few bytes even though
            // the field is 64-bit.
            writer.Write(value.RemainingTime);
        }

        public NotifyStateChangedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __StateId__ = default;
            // A long local matches the ReadInt64 at index 1. An array with only StateId leaves
            // RemainingTime at 0.
            long __RemainingTime__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __StateId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __RemainingTime__ = reader.ReadInt64();
                        break;
                    default:
                        // Positions beyond RemainingTime are skipped.
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyStateChangedMsg();
            __result.StateId = __StateId__;
            __result.RemainingTime = __RemainingTime__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes ConnectLineCellReqMsg as [StartPoint, EndPoint]. Both elements are LinePoint values
    /// written by the resolver's LinePoint formatter.
    /// </summary>
    public sealed class ConnectLineCellReqMsgFormatter : IMessagePackFormatter<ConnectLineCellReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ConnectLineCellReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Two points follow, start before end. Reversing the writes would swap the endpoints
            // at the receiver without any error.
            writer.WriteArrayHeader(2);
            formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.StartPoint, options);
            formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.EndPoint, options);
        }

        public ConnectLineCellReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // The locals start at default(LinePoint), so a point missing from a short array keeps
            // that default.
            var __StartPoint__ = default(global::Models.LinePoint);
            var __EndPoint__ = default(global::Models.LinePoint);
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __StartPoint__ = formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __EndPoint__ = formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Extra elements after EndPoint are skipped.
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.ConnectLineCellReqMsg();
            __result.StartPoint = __StartPoint__;
            __result.EndPoint = __EndPoint__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes ConnectLineCellRspMsg as [ErrorCode] only.
    /// </summary>
    public sealed class ConnectLineCellRspMsgFormatter : IMessagePackFormatter<ConnectLineCellRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ConnectLineCellRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Even with one field, the value is wrapped in an array so that Deserialize can read a
            // header.
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public ConnectLineCellRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // An empty array yields ErrorCode 0.
            int __ErrorCode__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        // Anything after ErrorCode is skipped.
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.ConnectLineCellRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes NotifyConnectLineCellMsg as [OperatorId, Union, Path]. Path is a list of LinePoint
    /// values written by the resolver's list formatter.
    /// </summary>
    public sealed class NotifyConnectLineCellMsgFormatter : IMessagePackFormatter<NotifyConnectLineCellMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyConnectLineCellMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Three outer elements follow. Path counts as one of them, however many points it
            // holds.
            writer.WriteArrayHeader(3);
            writer.Write(value.OperatorId);
            writer.Write(value.Union);
            // The list is nested as its own element. For example, a three-point path produces an
            // outer three-element array whose last element is itself a three-element array of
            // points.
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.LinePoint>>().Serialize(ref writer, value.Path, options);
        }

        public NotifyConnectLineCellMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __OperatorId__ = default;
            int __Union__ = default;
            // Path stays null when the outer array stops before index 2.
            System.Collections.Generic.List<global::Models.LinePoint> __Path__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __OperatorId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 2:
                        // The list formatter consumes the whole nested array, so the loop's next
                        // index lines up with any element that follows it.
                        __Path__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.LinePoint>>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements beyond Path are skipped.
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyConnectLineCellMsg();
            __result.OperatorId = __OperatorId__;
            __result.Union = __Union__;
            __result.Path = __Path__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes FireSkillReqMsg as [TargetUserId, SkillEntityId, StartPoint, EndPoint].
    /// SkillEntityId is a 16-bit unsigned value and the two points are LinePoint values.
    /// </summary>
    public sealed class FireSkillReqMsgFormatter : IMessagePackFormatter<FireSkillReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, FireSkillReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Four values follow, in the same order that the cases in Deserialize expect.
            writer.WriteArrayHeader(4);
            writer.Write(value.TargetUserId);
            // The ushort uses the compact encoding. For example, 7 takes one byte, while 300 takes
            // a marker byte plus two bytes.
            writer.Write(value.SkillEntityId);
            formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.StartPoint, options);
            formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.EndPoint, options);
        }

        public FireSkillReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __TargetUserId__ = default;
            // The ushort local must match the ReadUInt16 at index 1.
            ushort __SkillEntityId__ = default;
            var __StartPoint__ = default(global::Models.LinePoint);
            var __EndPoint__ = default(global::Models.LinePoint);
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __TargetUserId__ = reader.ReadInt32();
                        break;
                    case 1:
                        // ReadUInt16 throws when the value on the wire does not fit in an unsigned
                        // 16-bit range, for example 70000 or -1, instead of truncating it.
                        __SkillEntityId__ = reader.ReadUInt16();
                        break;
                    case 2:
                        __StartPoint__ = formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __EndPoint__ = formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements past EndPoint are skipped.
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.FireSkillReqMsg();
            __result.TargetUserId = __TargetUserId__;
            __result.SkillEntityId = __SkillEntityId__;
            __result.StartPoint = __StartPoint__;
            __result.EndPoint = __EndPoint__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes FireSkillRspMsg as [ErrorCode, SkillEntityId].
    /// </summary>
    public sealed class FireSkillRspMsgFormatter : IMessagePackFormatter<FireSkillRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, FireSkillRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Two integers follow: an int and then a ushort, each in compact encoding.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            writer.Write(value.SkillEntityId);
        }

        public FireSkillRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            ushort __SkillEntityId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // Index 1 is read as an unsigned 16-bit value, the same as in the request
                        // formatter.
                        __SkillEntityId__ = reader.ReadUInt16();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.FireSkillRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.SkillEntityId = __SkillEntityId__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes NotifyFireSkillMsg as [AttackerId, TargetId, SkillEntityId, StartPoint, EndPoint].
    /// AttackerId takes position 0, so TargetId sits at index 1 here but at index 0 in
    /// FireSkillReqMsg. The two layouts cannot be read with each other's formatter.
    /// </summary>
    public sealed class NotifyFireSkillMsgFormatter : IMessagePackFormatter<NotifyFireSkillMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyFireSkillMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Five values follow. Their order must match the cases at indices 0 to 4.
            writer.WriteArrayHeader(5);
            writer.Write(value.AttackerId);
            writer.Write(value.TargetId);
            writer.Write(value.SkillEntityId);
            formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.StartPoint, options);
            formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.EndPoint, options);
        }

        public NotifyFireSkillMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __AttackerId__ = default;
            int __TargetId__ = default;
            // SkillEntityId is held as a ushort here as well, so out-of-range wire values throw
            // rather than wrap.
            ushort __SkillEntityId__ = default;
            var __StartPoint__ = default(global::Models.LinePoint);
            var __EndPoint__ = default(global::Models.LinePoint);
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __AttackerId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __TargetId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __SkillEntityId__ = reader.ReadUInt16();
                        break;
                    case 3:
                        __StartPoint__ = formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __EndPoint__ = formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Any element after EndPoint is skipped, so the five known fields are
                        // still filled from a longer array.
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyFireSkillMsg();
            __result.AttackerId = __AttackerId__;
            __result.TargetId = __TargetId__;
            __result.SkillEntityId = __SkillEntityId__;
            __result.StartPoint = __StartPoint__;
            __result.EndPoint = __EndPoint__;
            return __result;
        }
    }
}
