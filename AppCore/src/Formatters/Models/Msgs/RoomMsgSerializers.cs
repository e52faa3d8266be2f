/*
 * Converts the room-related request, response and notification messages to and from MessagePack,
 * with one formatter class per message type. Each formatter writes its message as a fixed-length
 * array. The element positions identify the fields, not property names, and reading uses a switch
 * on the array index. Plain integers and booleans are written directly, while nested models such
 * as rooms, room options, player info and invite info are handed to whatever formatter the
 * options' resolver supplies. Readers accept arrays shorter or longer than expected: missing
 * positions keep their default value and extra positions are skipped whole. A nil where the array
 * should be is turned into an exception instead of a null message.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Writes AddRoomReqMsg as a three-element array: SchemeName at position 0, MapName at 1 and
    /// Option at 2. It reads the message back from the same positions. The write order in Serialize
    /// and the case numbers in Deserialize are all that ties bytes to properties. Reordering only
    /// one side swaps values without any error when the types agree, as the two strings here do.
    /// </summary>
    public sealed class AddRoomReqMsgFormatter : IMessagePackFormatter<AddRoomReqMsg>
    {
        /// <summary>
        /// Emits the array header and then each property in position order. Nothing is written
        /// conditionally, so every AddRoomReqMsg produces exactly three elements.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, AddRoomReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header count must match the number of values written after it. A mismatch does
            // not fail here, but it leaves the reader at the wrong place for whatever follows this
            // message in the stream.
            writer.WriteArrayHeader(3);
            // The string formatter writes nil for a null string, so a null SchemeName or MapName
            // comes back as null rather than as an empty string.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.SchemeName, options);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.MapName, options);
            // GetFormatterWithVerify throws when the resolver has no formatter for RoomOption. By
            // then the header and both strings are already in the writer, so a caller that catches
            // the exception must discard the partly written output.
            formatterResolver.GetFormatterWithVerify<global::Models.RoomOption>().Serialize(ref writer, value.Option, options);
        }

        /// <summary>
        /// Holds each decoded value in a local and only copies them into a new instance after the
        /// loop. An exception thrown partway through therefore leaves no half-filled message
        /// behind.
        /// </summary>
        public AddRoomReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // TryReadNil consumes a nil and returns true, and that case becomes an exception. Any
            // other value is left unread for ReadArrayHeader.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            // ReadArrayHeader throws if the next value is not an array. The count it returns, not
            // the three fields this type knows, bounds the loop below.
            var length = reader.ReadArrayHeader();
            // These defaults are what fields keep when the array is short. For example, a
            // one-element array yields a SchemeName and leaves MapName null and Option at its
            // default.
            string __SchemeName__ = default;
            string __MapName__ = default;
            global::Models.RoomOption __Option__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __SchemeName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __MapName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __Option__ = formatterResolver.GetFormatterWithVerify<global::Models.RoomOption>().Deserialize(ref reader, options);
                        break;
                    // Positions past 2 are skipped as whole values, nested maps and arrays
                    // included. A sender that appends a fourth field still decodes here with the
                    // first three intact.
                    default:
                        reader.Skip();
                        break;
                }
            }
            // Requires a parameterless constructor and settable properties on AddRoomReqMsg.
            // Values are assigned only after every position has been consumed, leaving the reader
            // just past the whole array.
            var __result = new global::Models.Msgs.AddRoomReqMsg();
            __result.SchemeName = __SchemeName__;
            __result.MapName = __MapName__;
            __result.Option = __Option__;
            return __result;
        }
    }

    /// <summary>
    /// Two positions: the integer ErrorCode at 0 and the nested Room at 1.
    /// </summary>
    public sealed class AddRoomRspMsgFormatter : IMessagePackFormatter<AddRoomRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, AddRoomRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // The int overload writes the shortest MessagePack integer form for the value. A code
            // of 0 takes one byte, and a negative code is written as a signed integer.
            writer.Write(value.ErrorCode);
            // Room is handed over as it is. What appears on the wire for it, including for a null
            // Room, is decided by the formatter the resolver returns.
            formatterResolver.GetFormatterWithVerify<global::Models.Room>().Serialize(ref writer, value.Room, options);
        }

        /// <summary>
        /// Returns a new AddRoomRspMsg on every call that does not throw. For an empty array,
        /// ErrorCode is 0 and Room is its default.
        /// </summary>
        public AddRoomRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // These are the starting values for fields the array does not reach. An array of
            // length 1 gives the sent ErrorCode and a default Room.
            int __ErrorCode__ = default;
            global::Models.Room __Room__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // ReadInt32 accepts any MessagePack integer whose value fits in an int and
                        // throws on one that does not. Within that range, the integer width the
                        // sender used does not matter.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Room__ = formatterResolver.GetFormatterWithVerify<global::Models.Room>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.AddRoomRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.Room = __Room__;
            return __result;
        }
    }

    /// <summary>
    /// RebuildRoomReqMsg has no fields, so its wire form is an empty array rather than nil.
    /// </summary>
    public sealed class RebuildRoomReqMsgFormatter : IMessagePackFormatter<RebuildRoomReqMsg>
    {
        /// <summary>
        /// Reads no property of value, so the message's contents never affect the output.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, RebuildRoomReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // An empty array gives Deserialize a header to read. Writing nil instead would be
            // rejected there.
            writer.WriteArrayHeader(0);
        }

        /// <summary>
        /// Consumes the whole array, whatever its length, and returns a fresh RebuildRoomReqMsg, or
        /// throws on nil.
        /// </summary>
        public RebuildRoomReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // With no known positions, every element is skipped, so an array of any length decodes
            // to the same empty message.
            for (int i = 0; i < length; i++)
            {
                reader.Skip();
            }
            var __result = new global::Models.Msgs.RebuildRoomReqMsg();
            return __result;
        }
    }

    /// <summary>
    /// A single position holds the integer ErrorCode.
    /// </summary>
    public sealed class RebuildRoomRspMsgFormatter : IMessagePackFormatter<RebuildRoomRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RebuildRoomRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public RebuildRoomRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            // If the header says 0, the loop body never runs and ErrorCode stays 0, which cannot
            // be told apart from a sent error code of 0.
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // Only position 0 is read as an integer. A non-integer there makes
                        // ReadInt32 throw instead of being skipped.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.RebuildRoomRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// The only element is the nested Room, so how this notification looks on the wire depends
    /// entirely on the Room formatter from the resolver.
    /// </summary>
    public sealed class NotifyRebuildRoomMsgFormatter : IMessagePackFormatter<NotifyRebuildRoomMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyRebuildRoomMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<global::Models.Room>().Serialize(ref writer, value.Room, options);
        }

        public NotifyRebuildRoomMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            global::Models.Room __Room__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The resolver is asked for the Room formatter on each call, and that
                        // formatter decides how a nil at position 0 is decoded.
                        __Room__ = formatterResolver.GetFormatterWithVerify<global::Models.Room>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyRebuildRoomMsg();
            // An empty array leaves Room at its default.
            __result.Room = __Room__;
            return __result;
        }
    }

    /// <summary>
    /// Three integers in order: RoomId at 0, Union at 1 and Index at 2.
    /// </summary>
    public sealed class JoinRoomReqMsgFormatter : IMessagePackFormatter<JoinRoomReqMsg>
    {
        /// <summary>
        /// All three values are written directly with no resolver lookup, so a missing formatter
        /// registration cannot make this message fail.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, JoinRoomReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            // RoomId is written with the long overload, which still uses the shortest integer
            // form, so a small room id costs no more bytes than an int would.
            writer.Write(value.RoomId);
            writer.Write(value.Union);
            writer.Write(value.Index);
        }

        public JoinRoomReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // RoomId is held as a long while Union and Index are ints, matching the widths read in
            // the switch below.
            long __RoomId__ = default;
            int __Union__ = default;
            int __Index__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // Position 0 is read with ReadInt64, so room ids beyond int range
                        // round-trip. ReadInt32 here would throw on them.
                        __RoomId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 2:
                        // Index comes after Union, so a two-element array leaves Index 0.
                        __Index__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.JoinRoomReqMsg();
            __result.RoomId = __RoomId__;
            __result.Union = __Union__;
            __result.Index = __Index__;
            return __result;
        }
    }

    /// <summary>
    /// Same two-position layout as the add-room response, ErrorCode then Room, but handled by a
    /// separate formatter for JoinRoomRspMsg.
    /// </summary>
    public sealed class JoinRoomRspMsgFormatter : IMessagePackFormatter<JoinRoomRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, JoinRoomRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // Room follows ErrorCode, so a reader that stops after position 0 never calls the Room
            // formatter.
            formatterResolver.GetFormatterWithVerify<global::Models.Room>().Serialize(ref writer, value.Room, options);
        }

        public JoinRoomRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            global::Models.Room __Room__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // Reached only when the header count is at least 2.
                        __Room__ = formatterResolver.GetFormatterWithVerify<global::Models.Room>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.JoinRoomRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.Room = __Room__;
            return __result;
        }
    }

    /// <summary>
    /// Six positions: TeamIndex, MemberIndex, UserId, Info, IsOwner, State. The nested models sit
    /// at 3 and 5 between plain values, so the Info formatter must consume exactly its own element
    /// for the later positions to line up.
    /// </summary>
    public sealed class NotifyJoinRoomMsgFormatter : IMessagePackFormatter<NotifyJoinRoomMsg>
    {
        /// <summary>
        /// Writes the scalars directly and routes Info and State through the resolver, in the order
        /// positions 0 to 5 expect.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, NotifyJoinRoomMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(6);
            writer.Write(value.TeamIndex);
            writer.Write(value.MemberIndex);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.Info, options);
            // IsOwner is written as a MessagePack boolean, the type ReadBoolean expects at
            // position 4.
            writer.Write(value.IsOwner);
            formatterResolver.GetFormatterWithVerify<global::Models.RoomMemberState>().Serialize(ref writer, value.State, options);
        }

        public NotifyJoinRoomMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Example: a four-element array fills TeamIndex, MemberIndex, UserId and Info, leaving
            // IsOwner false and State at its default.
            int __TeamIndex__ = default;
            int __MemberIndex__ = default;
            int __UserId__ = default;
            global::Models.PlayerInfo __Info__ = default;
            bool __IsOwner__ = default;
            global::Models.RoomMemberState __State__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __TeamIndex__ = reader.ReadInt32();
                        break;
                    case 1:
                        __MemberIndex__ = reader.ReadInt32();
                        break;
                    case 2:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 3:
                        __Info__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        // ReadBoolean throws on anything but a MessagePack true or false, so an
                        // integer 0 or 1 at this position is not accepted.
                        __IsOwner__ = reader.ReadBoolean();
                        break;
                    case 5:
                        // State is the last known position. It is decoded by the resolver's
                        // RoomMemberState formatter, and anything after it goes to the default
                        // branch.
                        __State__ = formatterResolver.GetFormatterWithVerify<global::Models.RoomMemberState>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyJoinRoomMsg();
            __result.TeamIndex = __TeamIndex__;
            __result.MemberIndex = __MemberIndex__;
            __result.UserId = __UserId__;
            __result.Info = __Info__;
            __result.IsOwner = __IsOwner__;
            __result.State = __State__;
            return __result;
        }
    }

    /// <summary>
    /// LeaveRoomReqMsg carries no fields and travels as an empty array.
    /// </summary>
    public sealed class LeaveRoomReqMsgFormatter : IMessagePackFormatter<LeaveRoomReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, LeaveRoomReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(0);
        }

        public LeaveRoomReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Skipping rather than rejecting extra elements lets a leave request carrying added
            // fields still decode.
            for (int i = 0; i < length; i++)
            {
                reader.Skip();
            }
            var __result = new global::Models.Msgs.LeaveRoomReqMsg();
            return __result;
        }
    }

    /// <summary>
    /// One position, the integer ErrorCode.
    /// </summary>
    public sealed class LeaveRoomRspMsgFormatter : IMessagePackFormatter<LeaveRoomRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, LeaveRoomRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public LeaveRoomRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Stays 0 when the response array is empty.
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
            var __result = new global::Models.Msgs.LeaveRoomRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// Positions 0 to 2 hold UserId, OwnerUserId and the Kickedout flag: two ints followed by a
    /// boolean.
    /// </summary>
    public sealed class NotifyLeaveRoomMsgFormatter : IMessagePackFormatter<NotifyLeaveRoomMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyLeaveRoomMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.UserId);
            writer.Write(value.OwnerUserId);
            // Kickedout is written as a boolean, matching the ReadBoolean at position 2.
            writer.Write(value.Kickedout);
        }

        public NotifyLeaveRoomMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __UserId__ = default;
            int __OwnerUserId__ = default;
            // A two-element array leaves Kickedout false, so a missing flag reads the same as a
            // sent false.
            bool __Kickedout__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __OwnerUserId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __Kickedout__ = reader.ReadBoolean();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyLeaveRoomMsg();
            __result.UserId = __UserId__;
            __result.OwnerUserId = __OwnerUserId__;
            __result.Kickedout = __Kickedout__;
            return __result;
        }
    }

    /// <summary>
    /// One integer, KickedoutUserId, at position 0.
    /// </summary>
    public sealed class KickoutRoomMemberReqMsgFormatter : IMessagePackFormatter<KickoutRoomMemberReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, KickoutRoomMemberReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.KickedoutUserId);
        }

        public KickoutRoomMemberReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __KickedoutUserId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // A nil or non-integer at position 0 makes ReadInt32 throw, which fails
                        // the whole message.
                        __KickedoutUserId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.KickoutRoomMemberReqMsg();
            __result.KickedoutUserId = __KickedoutUserId__;
            return __result;
        }
    }

    /// <summary>
    /// ErrorCode alone at position 0, the same shape as the other single-code responses in this
    /// file.
    /// </summary>
    public sealed class KickoutRoomMemberRspMsgFormatter : IMessagePackFormatter<KickoutRoomMemberRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, KickoutRoomMemberRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public KickoutRoomMemberRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
            var __result = new global::Models.Msgs.KickoutRoomMemberRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// The ready request has no fields, so it is an empty array.
    /// </summary>
    public sealed class MakeRoomMemberReadyReqMsgFormatter : IMessagePackFormatter<MakeRoomMemberReadyReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, MakeRoomMemberReadyReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(0);
        }

        public MakeRoomMemberReadyReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Skip moves past each element in full, so the reader ends after the array and the
            // next value on the stream starts in the right place.
            for (int i = 0; i < length; i++)
            {
                reader.Skip();
            }
            var __result = new global::Models.Msgs.MakeRoomMemberReadyReqMsg();
            return __result;
        }
    }

    /// <summary>
    /// Single integer ErrorCode at position 0.
    /// </summary>
    public sealed class MakeRoomMemberReadyRspMsgFormatter : IMessagePackFormatter<MakeRoomMemberReadyRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, MakeRoomMemberReadyRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public MakeRoomMemberReadyRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
            var __result = new global::Models.Msgs.MakeRoomMemberReadyRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// UserId alone at position 0.
    /// </summary>
    public sealed class NotifyMakeRoomMemberReadyMsgFormatter : IMessagePackFormatter<NotifyMakeRoomMemberReadyMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyMakeRoomMemberReadyMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.UserId);
        }

        public NotifyMakeRoomMemberReadyMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // An empty array yields UserId 0, the same as a sent 0.
            int __UserId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __UserId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyMakeRoomMemberReadyMsg();
            __result.UserId = __UserId__;
            return __result;
        }
    }

    /// <summary>
    /// The not-ready request has no fields and is written as an empty array.
    /// </summary>
    public sealed class MakeRoomMemberNotReadyReqMsgFormatter : IMessagePackFormatter<MakeRoomMemberNotReadyReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, MakeRoomMemberNotReadyReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(0);
        }

        public MakeRoomMemberNotReadyReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
            var __result = new global::Models.Msgs.MakeRoomMemberNotReadyReqMsg();
            return __result;
        }
    }

    /// <summary>
    /// ErrorCode at position 0.
    /// </summary>
    public sealed class MakeRoomMemberNotReadyRspMsgFormatter : IMessagePackFormatter<MakeRoomMemberNotReadyRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, MakeRoomMemberNotReadyRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public MakeRoomMemberNotReadyRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
            var __result = new global::Models.Msgs.MakeRoomMemberNotReadyRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// UserId at position 0, byte for byte the same shape as the ready notification. Only the type
    /// the caller asks for tells the two messages apart.
    /// </summary>
    public sealed class NotifyMakeRoomMemberNotReadyMsgFormatter : IMessagePackFormatter<NotifyMakeRoomMemberNotReadyMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyMakeRoomMemberNotReadyMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.UserId);
        }

        public NotifyMakeRoomMemberNotReadyMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __UserId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __UserId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyMakeRoomMemberNotReadyMsg();
            __result.UserId = __UserId__;
            return __result;
        }
    }

    /// <summary>
    /// InvitedUserId, Union and Index at positions 0, 1 and 2. Unlike the join request, the first
    /// value is an int user id, read with ReadInt32.
    /// </summary>
    public sealed class InviteRoomReqMsgFormatter : IMessagePackFormatter<InviteRoomReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, InviteRoomReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.InvitedUserId);
            writer.Write(value.Union);
            writer.Write(value.Index);
        }

        public InviteRoomReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Short arrays leave the trailing fields 0. For example, a one-element array holding 7
            // gives InvitedUserId 7, Union 0 and Index 0.
            int __InvitedUserId__ = default;
            int __Union__ = default;
            int __Index__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __InvitedUserId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 2:
                        __Index__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.InviteRoomReqMsg();
            __result.InvitedUserId = __InvitedUserId__;
            __result.Union = __Union__;
            __result.Index = __Index__;
            return __result;
        }
    }

    /// <summary>
    /// ErrorCode at position 0.
    /// </summary>
    public sealed class InviteRoomRspMsgFormatter : IMessagePackFormatter<InviteRoomRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, InviteRoomRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public InviteRoomRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
            var __result = new global::Models.Msgs.InviteRoomRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// One position carrying a nested RoomInviteInfo.
    /// </summary>
    public sealed class NotifyInvitedByRoomMsgFormatter : IMessagePackFormatter<NotifyInvitedByRoomMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyInvitedByRoomMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<global::Models.RoomInviteInfo>().Serialize(ref writer, value.Info, options);
        }

        public NotifyInvitedByRoomMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            global::Models.RoomInviteInfo __Info__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // Decoding of the invite details lies entirely with the resolver's
                        // RoomInviteInfo formatter.
                        __Info__ = formatterResolver.GetFormatterWithVerify<global::Models.RoomInviteInfo>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyInvitedByRoomMsg();
            __result.Info = __Info__;
            return __result;
        }
    }

    /// <summary>
    /// Union at 0 and Index at 1, the same pair that the join and invite requests carry at
    /// positions 1 and 2.
    /// </summary>
    public sealed class MoveToRoomMemberReqMsgFormatter : IMessagePackFormatter<MoveToRoomMemberReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, MoveToRoomMemberReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.Union);
            writer.Write(value.Index);
        }

        public MoveToRoomMemberReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __Union__ = default;
            int __Index__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 1:
                        // Index is read only when the array has at least two elements.
                        __Index__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.MoveToRoomMemberReqMsg();
            __result.Union = __Union__;
            __result.Index = __Index__;
            return __result;
        }
    }

    /// <summary>
    /// ErrorCode at position 0.
    /// </summary>
    public sealed class MoveToRoomMemberRspMsgFormatter : IMessagePackFormatter<MoveToRoomMemberRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, MoveToRoomMemberRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public MoveToRoomMemberRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
            var __result = new global::Models.Msgs.MoveToRoomMemberRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// Four integers: source team and member index at 0 and 1, target team and member index at 2
    /// and 3.
    /// </summary>
    public sealed class NotifyMoveToRoomMemberMsgFormatter : IMessagePackFormatter<NotifyMoveToRoomMemberMsg>
    {
        /// <summary>
        /// Writes the four indexes unconditionally, source before target.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, NotifyMoveToRoomMemberMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.FromTeamIndex);
            writer.Write(value.FromMemberIndex);
            writer.Write(value.ToTeamIndex);
            writer.Write(value.ToMemberIndex);
        }

        public NotifyMoveToRoomMemberMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __FromTeamIndex__ = default;
            int __FromMemberIndex__ = default;
            int __ToTeamIndex__ = default;
            int __ToMemberIndex__ = default;
            // Example: an array 1, 2, 0, 3 sets FromTeamIndex 1, FromMemberIndex 2, ToTeamIndex 0
            // and ToMemberIndex 3. A three-element array would leave ToMemberIndex 0.
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __FromTeamIndex__ = reader.ReadInt32();
                        break;
                    case 1:
                        __FromMemberIndex__ = reader.ReadInt32();
                        break;
                    case 2:
                        __ToTeamIndex__ = reader.ReadInt32();
                        break;
                    case 3:
                        __ToMemberIndex__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyMoveToRoomMemberMsg();
            __result.FromTeamIndex = __FromTeamIndex__;
            __result.FromMemberIndex = __FromMemberIndex__;
            __result.ToTeamIndex = __ToTeamIndex__;
            __result.ToMemberIndex = __ToMemberIndex__;
            return __result;
        }
    }

    /// <summary>
    /// UserId at 0 and a nested PlayerInfo at 1. The same resolver formatter for PlayerInfo also
    /// serves the join notification at its position 3.
    /// </summary>
    public sealed class NotifyRoomMemberInfoChangedMsgFormatter : IMessagePackFormatter<NotifyRoomMemberInfoChangedMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyRoomMemberInfoChangedMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.Info, options);
        }

        public NotifyRoomMemberInfoChangedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __UserId__ = default;
            global::Models.PlayerInfo __Info__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 1:
                        // Info is decoded only when the array has a second element. Otherwise it
                        // keeps its default.
                        __Info__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyRoomMemberInfoChangedMsg();
            __result.UserId = __UserId__;
            __result.Info = __Info__;
            return __result;
        }
    }

    /// <summary>
    /// RestoreRoomReqMsg has no fields and is written as an empty array.
    /// </summary>
    public sealed class RestoreRoomReqMsgFormatter : IMessagePackFormatter<RestoreRoomReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RestoreRoomReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(0);
        }

        public RestoreRoomReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
            var __result = new global::Models.Msgs.RestoreRoomReqMsg();
            return __result;
        }
    }

    /// <summary>
    /// ErrorCode then Room, the same two-position shape as the add-room and join-room responses.
    /// </summary>
    public sealed class RestoreRoomRspMsgFormatter : IMessagePackFormatter<RestoreRoomRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RestoreRoomRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<global::Models.Room>().Serialize(ref writer, value.Room, options);
        }

        public RestoreRoomRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            // With a one-element array, the restore response carries only ErrorCode and Room stays
            // at its default.
            global::Models.Room __Room__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Room__ = formatterResolver.GetFormatterWithVerify<global::Models.Room>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.RestoreRoomRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.Room = __Room__;
            return __result;
        }
    }

    /// <summary>
    /// UserId at 0 and RoomId at 1, the reverse of the join request, which puts RoomId first.
    /// </summary>
    public sealed class RejectInviteRoomReqMsgFormatter : IMessagePackFormatter<RejectInviteRoomReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RejectInviteRoomReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.UserId);
            // RoomId goes through the long overload, matching the ReadInt64 used for position 1.
            writer.Write(value.RoomId);
        }

        public RejectInviteRoomReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __UserId__ = default;
            long __RoomId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 1:
                        // RoomId is read as a 64-bit integer here as well, while UserId at
                        // position 0 is read as 32-bit.
                        __RoomId__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.RejectInviteRoomReqMsg();
            __result.UserId = __UserId__;
            __result.RoomId = __RoomId__;
            return __result;
        }
    }

    /// <summary>
    /// ErrorCode only, at position 0.
    /// </summary>
    public sealed class RejectInviteRoomRspMsgFormatter : IMessagePackFormatter<RejectInviteRoomRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RejectInviteRoomRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public RejectInviteRoomRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
            var __result = new global::Models.Msgs.RejectInviteRoomRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// One nested RoomRejectInviteInfo at position 0.
    /// </summary>
    public sealed class NotifyRejectedInviteByRoomMsgFormatter : IMessagePackFormatter<NotifyRejectedInviteByRoomMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyRejectedInviteByRoomMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<global::Models.RoomRejectInviteInfo>().Serialize(ref writer, value.Info, options);
        }

        public NotifyRejectedInviteByRoomMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            global::Models.RoomRejectInviteInfo __Info__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The rejection details are decoded by the resolver's RoomRejectInviteInfo
                        // formatter. An empty array leaves Info at its default.
                        __Info__ = formatterResolver.GetFormatterWithVerify<global::Models.RoomRejectInviteInfo>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.NotifyRejectedInviteByRoomMsg();
            __result.Info = __Info__;
            return __result;
        }
    }
}
