/*
 * Converts each player-related request and response message to and from a MessagePack array in
 * which each element's position stands for one field of the message. Every formatter follows the
 * same path. Serialize writes an array header with the field count, then writes each field in a
 * fixed order: integers, doubles and booleans go straight to the writer, while strings, enums,
 * nested models and lists go through the resolver carried in the options. Deserialize reads the
 * header, walks the elements by index, keeps the ones it knows and skips the rest, and only then
 * builds the message. Writer and reader share no state, so the element order in each pair of
 * methods is the whole wire contract between sender and receiver.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Lays out UpdateTokenRspMsg as a two-element array: index 0 holds the integer ErrorCode and
    /// index 1 holds the Token string.
    /// </summary>
    public sealed class UpdateTokenRspMsgFormatter : IMessagePackFormatter<UpdateTokenRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, UpdateTokenRspMsg value, MessagePackSerializerOptions options)
        {
            // The resolver is read once and reused for the string field below. Strings go through
            // the resolver's formatter rather than being written directly, so the same string
            // handling applies here as everywhere else in the options.
            var formatterResolver = options.Resolver;
            // The header count must equal the number of values written after it. If it said 2 but
            // three values followed, a reader would treat the third value as the start of whatever
            // comes next in the stream.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // Token is written second, which is why Deserialize reads it under case 1. Changing
            // this order without changing the reader would put the wrong bytes in each field.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Token, options);
        }

        /// <summary>
        /// Rebuilds the message by position. The result is the same whether the array is shorter,
        /// equal or longer than the two elements written above, because unread fields keep their
        /// defaults and extra fields are skipped.
        /// </summary>
        public UpdateTokenRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil where the array should be throws InvalidOperationException, so this method
            // never returns null to its caller.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            // The element count comes from the data rather than from this class. That lets a
            // payload with fewer or more elements than expected still be consumed in full.
            var length = reader.ReadArrayHeader();
            // Locals start at their defaults so that absent trailing elements leave predictable
            // values. For example, the array [7] yields ErrorCode 7 and Token null, because the
            // loop stops after index 0.
            int __ErrorCode__ = default;
            string __Token__ = default;
            // Each pass consumes exactly one array element, so the index i always equals the
            // position of the element about to be read.
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // ReadInt32 accepts any MessagePack integer whose value fits in an int and
                        // throws on a value outside that range.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Token__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    // Elements beyond index 1 are passed over whole, nested arrays and maps
                    // included. For example, for [0, "t", [1, 2]] the third element is skipped and
                    // the reader ends just past the array.
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The message is constructed only after the whole array has been consumed, so an
            // exception while reading leaves no half-filled instance behind.
            var __result = new global::Models.Msgs.UpdateTokenRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.Token = __Token__;
            return __result;
        }
    }

    /// <summary>
    /// CreateRoleReqMsg travels as a one-element array whose only entry, at index 0, is the
    /// NickName string.
    /// </summary>
    public sealed class CreateRoleReqMsgFormatter : IMessagePackFormatter<CreateRoleReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, CreateRoleReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // One field is written, so the header count is 1.
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.NickName, options);
        }

        /// <summary>
        /// An empty array decodes to a message with a null NickName, since the loop body never
        /// runs.
        /// </summary>
        public CreateRoleReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __NickName__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The string is read with the resolver's formatter, which is the same kind
                        // of formatter that Serialize used to write it.
                        __NickName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Any element after the nickname is discarded without being examined.
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.CreateRoleReqMsg();
            __result.NickName = __NickName__;
            return __result;
        }
    }

    /// <summary>
    /// CreateRoleRspMsg pairs an integer ErrorCode at index 0 with a whole Models.Player at index
    /// 1. The Player is nested inline and encoded by whatever formatter the resolver has for that
    /// type.
    /// </summary>
    public sealed class CreateRoleRspMsgFormatter : IMessagePackFormatter<CreateRoleRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, CreateRoleRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Two elements follow: the code and the nested player.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // The Player's own formatter decides its internal layout. Here it occupies exactly one
            // element of the outer array, whatever its size.
            formatterResolver.GetFormatterWithVerify<global::Models.Player>().Serialize(ref writer, value.Player, options);
        }

        public CreateRoleRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            // If the array carries only the error code, Player stays at its default.
            global::Models.Player __Player__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The Player formatter must consume exactly its one element. If it read
                        // too little or too much, the loop would misread any element that comes
                        // after it.
                        __Player__ = formatterResolver.GetFormatterWithVerify<global::Models.Player>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Entries past the player are skipped so that later fields can be added to
                        // the message without breaking this reader.
                        reader.Skip();
                        break;
                }
            }
            // The fields are assigned from the collected locals in the same order they were read.
            var __result = new global::Models.Msgs.CreateRoleRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.Player = __Player__;
            return __result;
        }
    }

    /// <summary>
    /// Same wire shape as CreateRoleReqMsg, a single NickName string at index 0. The bytes alone do
    /// not say which of the two messages they belong to.
    /// </summary>
    public sealed class ModifyNickNameReqMsgFormatter : IMessagePackFormatter<ModifyNickNameReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifyNickNameReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // A single element holds the nickname.
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.NickName, options);
        }

        /// <summary>
        /// The nickname is positional: whatever string sits at index 0 becomes NickName, and
        /// anything after it is dropped.
        /// </summary>
        public ModifyNickNameReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __NickName__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // A nil string at index 0 is handed to the resolver's string formatter,
                        // like any other string value.
                        __NickName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The result carries only the nickname, because that is the sole field this layout
            // defines.
            var __result = new global::Models.Msgs.ModifyNickNameReqMsg();
            __result.NickName = __NickName__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes a response that carries only a result code, as the one-element array [ErrorCode].
    /// The other single-code responses in this namespace use the same shape.
    /// </summary>
    public sealed class ModifyNickNameRspMsgFormatter : IMessagePackFormatter<ModifyNickNameRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifyNickNameRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // One element, the code. Write(int) picks the smallest MessagePack integer form, so a
            // code of 0 costs a single byte.
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        /// <summary>
        /// Reads back the lone code. A reply with no elements leaves ErrorCode at 0, the int
        /// default, which is the same value an explicit 0 would give.
        /// </summary>
        public ModifyNickNameRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
                        // The code is read as a 32-bit integer, so it must have been written as an
                        // integer that fits in that range.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The constructed response holds nothing but the decoded code.
            var __result = new global::Models.Msgs.ModifyNickNameRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// Carries the Models.Sex value at index 0. The enum's byte form is decided by the resolver's
    /// formatter for Models.Sex, so sender and receiver need resolvers that agree on it.
    /// </summary>
    public sealed class ModifySexReqMsgFormatter : IMessagePackFormatter<ModifySexReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifySexReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // There is one element, the enum.
            writer.WriteArrayHeader(1);
            // The enum goes through the resolver rather than a direct integer write, so how it is
            // encoded depends on the options passed in.
            formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
        }

        public ModifySexReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // When index 0 is absent, Sex keeps the enum's zero value, whether or not that value
            // is a named member.
            global::Models.Sex __Sex__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The same resolver lookup used in Serialize reads the value back, so the
                        // pair stays symmetric.
                        __Sex__ = formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The message is assembled after the loop ends, so a failure partway through returns
            // nothing.
            var __result = new global::Models.Msgs.ModifySexReqMsg();
            __result.Sex = __Sex__;
            return __result;
        }
    }

    /// <summary>
    /// Result-only reply for the sex change, encoded as [ErrorCode].
    /// </summary>
    public sealed class ModifySexRspMsgFormatter : IMessagePackFormatter<ModifySexRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifySexRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The code is the only element, matching the header count of 1 written just above.
            writer.Write(value.ErrorCode);
        }

        /// <summary>
        /// Gives back a response whose ErrorCode is 0 when the array is empty, and otherwise the
        /// value of the first element.
        /// </summary>
        public ModifySexRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
                        // A non-integer at index 0 makes the read throw instead of producing a
                        // code.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // Only the error code is copied into the new response.
            var __result = new global::Models.Msgs.ModifySexRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// Sends Age as a plain 32-bit integer at index 0, with no resolver involved.
    /// </summary>
    public sealed class ModifyAgeReqMsgFormatter : IMessagePackFormatter<ModifyAgeReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifyAgeReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header declares a single element.
            writer.WriteArrayHeader(1);
            // Write(int) uses the most compact integer form. An age of 25 fits a positive fixint
            // and takes one byte, while negative or larger values take more.
            writer.Write(value.Age);
        }

        /// <summary>
        /// Restores Age from index 0. An empty array leaves Age at 0.
        /// </summary>
        public ModifyAgeReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __Age__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // An integer that does not fit in an int throws here rather than wrapping
                        // around.
                        __Age__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The decoded age is set on a freshly created request.
            var __result = new global::Models.Msgs.ModifyAgeReqMsg();
            __result.Age = __Age__;
            return __result;
        }
    }

    /// <summary>
    /// Reply to the age change, carrying only ErrorCode at index 0.
    /// </summary>
    public sealed class ModifyAgeRspMsgFormatter : IMessagePackFormatter<ModifyAgeRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifyAgeRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The single written value must line up with case 0 in Deserialize.
            writer.Write(value.ErrorCode);
        }

        /// <summary>
        /// Reads the one-element reply. Extra trailing elements, if present, are skipped and not
        /// reported.
        /// </summary>
        public ModifyAgeRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
                        // The code is read as an int, the same type Serialize wrote.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The response carries the code and nothing else.
            var __result = new global::Models.Msgs.ModifyAgeRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// Signature is a single string at index 0, encoded by the resolver's string formatter.
    /// </summary>
    public sealed class ModifySignatureReqMsgFormatter : IMessagePackFormatter<ModifySignatureReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifySignatureReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // There is one element for the signature text.
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Signature, options);
        }

        /// <summary>
        /// The first element becomes Signature, and an empty array yields a null Signature.
        /// </summary>
        public ModifySignatureReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __Signature__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The string formatter consumes exactly one element, which keeps the loop
                        // index aligned.
                        __Signature__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The request is built only after the loop has read the whole array.
            var __result = new global::Models.Msgs.ModifySignatureReqMsg();
            __result.Signature = __Signature__;
            return __result;
        }
    }

    /// <summary>
    /// Reply to the signature change, encoded as [ErrorCode].
    /// </summary>
    public sealed class ModifySignatureRspMsgFormatter : IMessagePackFormatter<ModifySignatureRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifySignatureRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The code is written as a compact integer.
            writer.Write(value.ErrorCode);
        }

        /// <summary>
        /// Accepts arrays of any length. Only index 0 is used, and every later element is
        /// discarded.
        /// </summary>
        public ModifySignatureRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
                        // Index 0 must hold an integer, or the read throws.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // Only ErrorCode is populated on the result.
            var __result = new global::Models.Msgs.ModifySignatureRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// HeadIcon travels as a single string at index 0. This formatter does not interpret the
    /// string's content.
    /// </summary>
    public sealed class ModifyHeadIconReqMsgFormatter : IMessagePackFormatter<ModifyHeadIconReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifyHeadIconReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header count of 1 matches the single string written below.
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.HeadIcon, options);
        }

        /// <summary>
        /// Decodes the icon string from the first element. When no elements exist, HeadIcon stays
        /// null.
        /// </summary>
        public ModifyHeadIconReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __HeadIcon__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The resolver's string formatter is used for the read, mirroring the
                        // write in Serialize.
                        __HeadIcon__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The request is returned with just the icon set.
            var __result = new global::Models.Msgs.ModifyHeadIconReqMsg();
            __result.HeadIcon = __HeadIcon__;
            return __result;
        }
    }

    /// <summary>
    /// Reply to the head-icon change, with ErrorCode alone at index 0.
    /// </summary>
    public sealed class ModifyHeadIconRspMsgFormatter : IMessagePackFormatter<ModifyHeadIconRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifyHeadIconRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // This is the only value in the array.
            writer.Write(value.ErrorCode);
        }

        /// <summary>
        /// Missing data leaves ErrorCode at 0, and surplus elements are skipped.
        /// </summary>
        public ModifyHeadIconRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
                        // The error code is read back as an int.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // A new response receives the decoded code.
            var __result = new global::Models.Msgs.ModifyHeadIconRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// TakeMissionReqMsg is sent as [Name], with the mission name as a string at index 0.
    /// </summary>
    public sealed class TakeMissionReqMsgFormatter : IMessagePackFormatter<TakeMissionReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TakeMissionReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The array holds exactly one element, the name.
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Name, options);
        }

        /// <summary>
        /// Reads the name at index 0 and skips anything after it.
        /// </summary>
        public TakeMissionReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __Name__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The name is decoded with the same resolver lookup that Serialize used.
                        __Name__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // Assignment waits until the loop finishes, so the array has been fully consumed
            // before the request exists.
            var __result = new global::Models.Msgs.TakeMissionReqMsg();
            __result.Name = __Name__;
            return __result;
        }
    }

    /// <summary>
    /// The mission reply echoes the Name as well as the result, in the layout [ErrorCode, Name].
    /// </summary>
    public sealed class TakeMissionRspMsgFormatter : IMessagePackFormatter<TakeMissionRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TakeMissionRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // There are two elements, and the integer comes before the string.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // Name is written second to line up with case 1 in the reader.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Name, options);
        }

        /// <summary>
        /// A reply containing only the code decodes with Name null. A full reply fills both fields.
        /// </summary>
        public TakeMissionRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            string __Name__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The integer code is read first because Serialize wrote it first.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The echoed mission name is taken from index 1.
                        __Name__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements beyond the two known ones are skipped.
                        reader.Skip();
                        break;
                }
            }
            // Both fields are copied from the collected locals.
            var __result = new global::Models.Msgs.TakeMissionRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.Name = __Name__;
            return __result;
        }
    }

    /// <summary>
    /// Asks for a player's information by UserId, sent as the single integer [UserId].
    /// </summary>
    public sealed class GetPlayerInfoReqMsgFormatter : IMessagePackFormatter<GetPlayerInfoReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, GetPlayerInfoReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The id is written directly as a compact integer, with no resolver involved.
            writer.Write(value.UserId);
        }

        /// <summary>
        /// Reads UserId from index 0. An empty array gives UserId 0.
        /// </summary>
        public GetPlayerInfoReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
                        // An id outside the int range throws instead of being truncated.
                        __UserId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The request carries only the id.
            var __result = new global::Models.Msgs.GetPlayerInfoReqMsg();
            __result.UserId = __UserId__;
            return __result;
        }
    }

    /// <summary>
    /// Returns [ErrorCode, PlayerInfo]. The nested Models.PlayerInfo is encoded by the resolver's
    /// formatter for that type.
    /// </summary>
    public sealed class GetPlayerInfoRspMsgFormatter : IMessagePackFormatter<GetPlayerInfoRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, GetPlayerInfoRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Two elements follow: the code and the nested info.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // PlayerInfo takes a single element of the outer array, however large its own encoding
            // is.
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.PlayerInfo, options);
        }

        /// <summary>
        /// When only the code is present, PlayerInfo stays at its default. When both are present,
        /// each is assigned.
        /// </summary>
        public GetPlayerInfoRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            global::Models.PlayerInfo __PlayerInfo__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The nested formatter has to consume exactly one element so that any
                        // later index is read from the right place.
                        __PlayerInfo__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Extra elements after the player info are skipped.
                        reader.Skip();
                        break;
                }
            }
            // The response is assembled from both locals after the read.
            var __result = new global::Models.Msgs.GetPlayerInfoRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.PlayerInfo = __PlayerInfo__;
            return __result;
        }
    }

    /// <summary>
    /// Carries a single double, Quantity, at index 0.
    /// </summary>
    public sealed class NotifyRechargeCompletedMsgFormatter : IMessagePackFormatter<NotifyRechargeCompletedMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyRechargeCompletedMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // Write(double) always uses the 64-bit float form, which takes nine bytes on the wire,
            // even for whole numbers.
            writer.Write(value.Quantity);
        }

        /// <summary>
        /// Reads Quantity from the first element, and an empty array gives 0.0.
        /// </summary>
        public NotifyRechargeCompletedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            double __Quantity__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The value is read back as a double to match the write in Serialize.
                        __Quantity__ = reader.ReadDouble();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The message holds only the quantity.
            var __result = new global::Models.Msgs.NotifyRechargeCompletedMsg();
            __result.Quantity = __Quantity__;
            return __result;
        }
    }

    /// <summary>
    /// Settings is carried as a single string at index 0. This formatter passes its text through as
    /// a plain string without parsing it.
    /// </summary>
    public sealed class ModifySettingsReqMsgFormatter : IMessagePackFormatter<ModifySettingsReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifySettingsReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header declares exactly one element.
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Settings, options);
        }

        /// <summary>
        /// Decodes the settings string and ignores any elements after it.
        /// </summary>
        public ModifySettingsReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __Settings__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The string is read through the same resolver lookup used when it was
                        // written.
                        __Settings__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The request is created once the array has been read in full.
            var __result = new global::Models.Msgs.ModifySettingsReqMsg();
            __result.Settings = __Settings__;
            return __result;
        }
    }

    /// <summary>
    /// Reply to the settings change, encoded as [ErrorCode].
    /// </summary>
    public sealed class ModifySettingsRspMsgFormatter : IMessagePackFormatter<ModifySettingsRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifySettingsRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The only value written.
            writer.Write(value.ErrorCode);
        }

        /// <summary>
        /// An empty reply decodes to ErrorCode 0, and extra entries are skipped.
        /// </summary>
        public ModifySettingsRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
                        // Index 0 is read as an int.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The response carries just the code.
            var __result = new global::Models.Msgs.ModifySettingsRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// Sends a single boolean flag, EnabledGeoLocation, at index 0.
    /// </summary>
    public sealed class ModifyEnabledGeoLocationReqMsgFormatter : IMessagePackFormatter<ModifyEnabledGeoLocationReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifyEnabledGeoLocationReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // Write(bool) emits the MessagePack true or false token.
            writer.Write(value.EnabledGeoLocation);
        }

        /// <summary>
        /// Reads the flag from index 0. An empty array leaves it false.
        /// </summary>
        public ModifyEnabledGeoLocationReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            bool __EnabledGeoLocation__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // ReadBoolean expects a true or false token, so an integer or nil at index
                        // 0 makes it throw.
                        __EnabledGeoLocation__ = reader.ReadBoolean();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The flag is applied to a new request after the read finishes.
            var __result = new global::Models.Msgs.ModifyEnabledGeoLocationReqMsg();
            __result.EnabledGeoLocation = __EnabledGeoLocation__;
            return __result;
        }
    }

    /// <summary>
    /// Reply to the flag change, carrying only ErrorCode.
    /// </summary>
    public sealed class ModifyEnabledGeoLocationRspMsgFormatter : IMessagePackFormatter<ModifyEnabledGeoLocationRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ModifyEnabledGeoLocationRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The header count is 1, and the single code follows it.
            writer.Write(value.ErrorCode);
        }

        /// <summary>
        /// Decodes the code, treating a missing element as 0.
        /// </summary>
        public ModifyEnabledGeoLocationRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
                        // The code must be an integer that fits in an int.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // Only the code is set on the result.
            var __result = new global::Models.Msgs.ModifyEnabledGeoLocationRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// Buying with coins sends the item's DefineName as the single string [DefineName].
    /// </summary>
    public sealed class BuyGoodsByCoinReqMsgFormatter : IMessagePackFormatter<BuyGoodsByCoinReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, BuyGoodsByCoinReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The same one-string layout is used by BuyGoodsByDiamondReqMsg, so the message type
            // has to be known from outside these bytes.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.DefineName, options);
        }

        /// <summary>
        /// Restores DefineName from index 0, or leaves it null for an empty array.
        /// </summary>
        public BuyGoodsByCoinReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __DefineName__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The string is decoded with the resolver's string formatter.
                        __DefineName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The request holds only the definition name.
            var __result = new global::Models.Msgs.BuyGoodsByCoinReqMsg();
            __result.DefineName = __DefineName__;
            return __result;
        }
    }

    /// <summary>
    /// Reply to a coin purchase, encoded as [ErrorCode].
    /// </summary>
    public sealed class BuyGoodsByCoinRspMsgFormatter : IMessagePackFormatter<BuyGoodsByCoinRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, BuyGoodsByCoinRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The code is the sole element.
            writer.Write(value.ErrorCode);
        }

        /// <summary>
        /// Missing data leaves ErrorCode at 0, and extra elements are skipped.
        /// </summary>
        public BuyGoodsByCoinRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
                        // The code is read as an int.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The purchase result is built from the one decoded value.
            var __result = new global::Models.Msgs.BuyGoodsByCoinRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// Same layout as the coin purchase request, a single DefineName string at index 0.
    /// </summary>
    public sealed class BuyGoodsByDiamondReqMsgFormatter : IMessagePackFormatter<BuyGoodsByDiamondReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, BuyGoodsByDiamondReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // One string is written.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.DefineName, options);
        }

        /// <summary>
        /// Reads DefineName and ignores anything after it.
        /// </summary>
        public BuyGoodsByDiamondReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __DefineName__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The resolver's string formatter performs the read.
                        __DefineName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The request carries just the name.
            var __result = new global::Models.Msgs.BuyGoodsByDiamondReqMsg();
            __result.DefineName = __DefineName__;
            return __result;
        }
    }

    /// <summary>
    /// Reply to a diamond purchase, encoded as [ErrorCode].
    /// </summary>
    public sealed class BuyGoodsByDiamondRspMsgFormatter : IMessagePackFormatter<BuyGoodsByDiamondRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, BuyGoodsByDiamondRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The code is the only element.
            writer.Write(value.ErrorCode);
        }

        /// <summary>
        /// An empty reply gives ErrorCode 0.
        /// </summary>
        public BuyGoodsByDiamondRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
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
                        // The code is read as an int.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The response holds only the code.
            var __result = new global::Models.Msgs.BuyGoodsByDiamondRspMsg();
            __result.ErrorCode = __ErrorCode__;
            return __result;
        }
    }

    /// <summary>
    /// A request with no fields, written as an empty array so that the reader still finds an array
    /// header.
    /// </summary>
    public sealed class GetRecommendPlayerInfosReqMsgFormatter : IMessagePackFormatter<GetRecommendPlayerInfosReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, GetRecommendPlayerInfosReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // A zero count means nothing follows the header, so nothing else is written.
            writer.WriteArrayHeader(0);
        }

        /// <summary>
        /// Every element is skipped, so any array decodes to the same empty request. For example,
        /// [1, "x"] has both elements consumed and ignored.
        /// </summary>
        public GetRecommendPlayerInfosReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                // Skip moves past one whole element per pass, so after the loop the reader sits
                // just past the array.
                reader.Skip();
            }
            // A fresh request is returned. There are no fields to copy.
            var __result = new global::Models.Msgs.GetRecommendPlayerInfosReqMsg();
            return __result;
        }
    }

    /// <summary>
    /// Returns [ErrorCode, PlayerInfos], where the second element is a List of Models.PlayerInfo
    /// encoded by the resolver's list formatter.
    /// </summary>
    public sealed class GetRecommendPlayerInfosRspMsgFormatter : IMessagePackFormatter<GetRecommendPlayerInfosRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, GetRecommendPlayerInfosRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Two elements follow: the code and the list.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // The list formatter writes its own inner array header and then each PlayerInfo, all
            // within the single outer element at index 1.
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.PlayerInfo>>().Serialize(ref writer, value.PlayerInfos, options);
        }

        /// <summary>
        /// A reply containing only the code leaves PlayerInfos at its default.
        /// </summary>
        public GetRecommendPlayerInfosRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            global::System.Collections.Generic.List<global::Models.PlayerInfo> __PlayerInfos__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The whole list, every PlayerInfo included, is read as one element, so
                        // the outer loop advances by just one for it.
                        __PlayerInfos__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.PlayerInfo>>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Entries after the list are skipped.
                        reader.Skip();
                        break;
                }
            }
            // The code and the list are copied onto the response.
            var __result = new global::Models.Msgs.GetRecommendPlayerInfosRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.PlayerInfos = __PlayerInfos__;
            return __result;
        }
    }

    /// <summary>
    /// Carries two strings, NationCode at index 0 and Mobile at index 1.
    /// </summary>
    public sealed class SendSmsAuthCodeReqMsgFormatter : IMessagePackFormatter<SendSmsAuthCodeReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, SendSmsAuthCodeReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header count of 2 matches the two strings written next.
            writer.WriteArrayHeader(2);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.NationCode, options);
            // Mobile is written after NationCode. Because both are strings, swapping the order
            // here or in the reader would not throw and would just exchange the two values.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Mobile, options);
        }

        /// <summary>
        /// An array with one element gives only NationCode, with Mobile left null.
        /// </summary>
        public SendSmsAuthCodeReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __NationCode__ = default;
            string __Mobile__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The nation code is taken from the first element.
                        __NationCode__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        // The mobile number is taken from the second element.
                        __Mobile__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // Both strings are set after the loop has finished.
            var __result = new global::Models.Msgs.SendSmsAuthCodeReqMsg();
            __result.NationCode = __NationCode__;
            __result.Mobile = __Mobile__;
            return __result;
        }
    }

    /// <summary>
    /// Uses exactly the layout of SendSmsAuthCodeReqMsg, [NationCode, Mobile], so the same bytes
    /// decode as either type.
    /// </summary>
    public sealed class RelaySendSmsAuthCodeReqMsgFormatter : IMessagePackFormatter<RelaySendSmsAuthCodeReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RelaySendSmsAuthCodeReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Two string elements follow the header.
            writer.WriteArrayHeader(2);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.NationCode, options);
            // Mobile comes second, in step with case 1 below.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Mobile, options);
        }

        /// <summary>
        /// Reads the two strings by position and skips any surplus elements.
        /// </summary>
        public RelaySendSmsAuthCodeReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __NationCode__ = default;
            string __Mobile__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // NationCode is read from index 0.
                        __NationCode__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        // Mobile is read from index 1.
                        __Mobile__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The relay request receives both decoded strings.
            var __result = new global::Models.Msgs.RelaySendSmsAuthCodeReqMsg();
            __result.NationCode = __NationCode__;
            __result.Mobile = __Mobile__;
            return __result;
        }
    }

    /// <summary>
    /// Reply to a code request, encoded as [ErrorCode, ValidityTime] with both values as integers.
    /// </summary>
    public sealed class SendSmsAuthCodeRspMsgFormatter : IMessagePackFormatter<SendSmsAuthCodeRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, SendSmsAuthCodeRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header declares two elements.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // ValidityTime is written second. Since both values are ints, reversing the order
            // would go unnoticed by the reader and exchange their meanings.
            writer.Write(value.ValidityTime);
        }

        /// <summary>
        /// A reply holding only the code leaves ValidityTime at 0.
        /// </summary>
        public SendSmsAuthCodeRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __ValidityTime__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The error code is read from index 0.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // ValidityTime is read from index 1 and must fit in an int.
                        __ValidityTime__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // Both integers are copied onto the response.
            var __result = new global::Models.Msgs.SendSmsAuthCodeRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.ValidityTime = __ValidityTime__;
            return __result;
        }
    }

    /// <summary>
    /// Uses the same two-integer layout as SendSmsAuthCodeRspMsg, [ErrorCode, ValidityTime].
    /// </summary>
    public sealed class RelaySendSmsAuthCodeRspMsgFormatter : IMessagePackFormatter<RelaySendSmsAuthCodeRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RelaySendSmsAuthCodeRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Two integer elements follow.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // The second integer written is ValidityTime.
            writer.Write(value.ValidityTime);
        }

        /// <summary>
        /// Reads the two integers by position, and each missing one stays 0.
        /// </summary>
        public RelaySendSmsAuthCodeRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            int __ValidityTime__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The code is read first.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The validity value is read second.
                        __ValidityTime__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // Both fields are set on the relay response.
            var __result = new global::Models.Msgs.RelaySendSmsAuthCodeRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.ValidityTime = __ValidityTime__;
            return __result;
        }
    }

    /// <summary>
    /// Encodes a command request as [PlatformId, Command, Param]: an integer id followed by two
    /// strings.
    /// </summary>
    public sealed class PlatformExecuteCommandReqMsgFormatter : IMessagePackFormatter<PlatformExecuteCommandReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, PlatformExecuteCommandReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Three elements follow: one integer, then two strings.
            writer.WriteArrayHeader(3);
            writer.Write(value.PlatformId);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Command, options);
            // Param is written last, matching case 2 in the reader. Command and Param are both
            // strings, so their order must stay in step on both sides.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Param, options);
        }

        /// <summary>
        /// Reads up to three positional fields. A shorter array leaves the later strings null and
        /// PlatformId at 0.
        /// </summary>
        public PlatformExecuteCommandReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __PlatformId__ = default;
            string __Command__ = default;
            string __Param__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // PlatformId is read as an int.
                        __PlatformId__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The command text is read from index 1.
                        __Command__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        // The parameter text is read from index 2.
                        __Param__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // All three fields are assigned once the array has been read.
            var __result = new global::Models.Msgs.PlatformExecuteCommandReqMsg();
            __result.PlatformId = __PlatformId__;
            __result.Command = __Command__;
            __result.Param = __Param__;
            return __result;
        }
    }

    /// <summary>
    /// The command reply echoes Command alongside ErrorCode and a Result string, in the layout
    /// [ErrorCode, Command, Result].
    /// </summary>
    public sealed class PlatformExecuteCommandRspMsgFormatter : IMessagePackFormatter<PlatformExecuteCommandRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, PlatformExecuteCommandRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header declares three elements.
            writer.WriteArrayHeader(3);
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Command, options);
            // Result is written third, after the echoed Command.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Result, options);
        }

        /// <summary>
        /// Decodes the three positional fields and skips any elements after them.
        /// </summary>
        public PlatformExecuteCommandRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int __ErrorCode__ = default;
            string __Command__ = default;
            string __Result__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // The integer code comes first.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The echoed command is read from index 1.
                        __Command__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        // The result text is read from index 2.
                        __Result__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The reply is built with all three decoded values.
            var __result = new global::Models.Msgs.PlatformExecuteCommandRspMsg();
            __result.ErrorCode = __ErrorCode__;
            __result.Command = __Command__;
            __result.Result = __Result__;
            return __result;
        }
    }
}
