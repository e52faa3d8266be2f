/*
 * MessagePack formatters for the client sync messages, each writing its message as a fixed-length
 * positional array and reading it back field by field. Every message starts with SyncId and
 * PropertyName. Update messages then carry an arbitrary Value and an Index. Add messages carry the
 * new item's bytes, plus a key for dictionaries. Remove messages carry ItemSyncId, plus a key for
 * dictionaries. Nested values go through formatters looked up from the options' resolver, so that
 * resolver must know string, byte[] and object. Reading accepts arrays of any length: missing
 * trailing positions keep defaults and extra ones are skipped.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Update message layout is [SyncId, PropertyName, Value, Index]; Value is the only element
    /// whose type is not fixed.
    /// </summary>
    public sealed class ClientSyncUpdateMsgFormatter : IMessagePackFormatter<ClientSyncUpdateMsg>
    {
        /// <summary>
        /// Array positions are the wire contract, so reordering or inserting a field here must be
        /// matched in Deserialize and on the other side. The value is dereferenced without a null
        /// check, so it must not be null.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, ClientSyncUpdateMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header count must equal the number of writes that follow, or the reader will
            // misparse the stream.
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            // PropertyName goes through the resolver's string formatter, which writes a null name
            // as nil.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.PropertyName, options);
            // Value goes through the resolver's object formatter, which writes according to the
            // runtime type. When read back it may come out as a different CLR type than was
            // written, for example a narrower integer.
            formatterResolver.GetFormatterWithVerify<object>().Serialize(ref writer, value.Value, options);
            // Index is written last. An unset Index is 0, the same value a reader produces when
            // the element is missing, so the two cases cannot be told apart.
            writer.Write(value.Index);
        }

        /// <summary>
        /// Reads whatever array length arrived rather than assuming four. A shorter array leaves
        /// the remaining fields at their defaults; for example, a three-element array gives Index
        /// 0.
        /// </summary>
        public ClientSyncUpdateMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil where the array should be throws instead of producing an empty message.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            long __SyncId__ = default;
            string __PropertyName__ = default;
            object __Value__ = default;
            int __Index__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // ReadInt64 accepts any integer encoding that fits in 64 bits, so a
                        // compactly written SyncId reads back unchanged.
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __PropertyName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        // The object formatter reads any MessagePack value here, including maps
                        // and arrays, so this position puts no limit on the type.
                        __Value__ = formatterResolver.GetFormatterWithVerify<object>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __Index__ = reader.ReadInt32();
                        break;
                    // Positions beyond the known ones are skipped one whole element at a time, so
                    // a longer array with extra fields still decodes.
                    default:
                        reader.Skip();
                        break;
                }
            }
            // Fields are gathered into locals first and copied onto a new message only after the
            // whole array has been read.
            var __result = new global::Models.Msgs.ClientSyncUpdateMsg();
            __result.SyncId = __SyncId__;
            __result.PropertyName = __PropertyName__;
            __result.Value = __Value__;
            __result.Index = __Index__;
            return __result;
        }
    }

    /// <summary>
    /// Int-keyed dictionary add layout is [SyncId, PropertyName, Key, ObjectBytes], where
    /// ObjectBytes holds the added item as raw bytes.
    /// </summary>
    public sealed class ClientSyncIntKeyDictionaryAddMsgFormatter : IMessagePackFormatter<ClientSyncIntKeyDictionaryAddMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncIntKeyDictionaryAddMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.PropertyName, options);
            // Key is written with MessagePack's compact integer encoding, so small keys take one
            // byte; ReadInt32 on the other side accepts any integer form that fits.
            writer.Write(value.Key);
            // The byte array is written as a binary value; a null array is written as nil and
            // reads back as null.
            formatterResolver.GetFormatterWithVerify<byte[]>().Serialize(ref writer, value.ObjectBytes, options);
        }

        /// <summary>
        /// Uses the same reading scheme as the update formatter; an array cut off after Key leaves
        /// ObjectBytes null.
        /// </summary>
        public ClientSyncIntKeyDictionaryAddMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            long __SyncId__ = default;
            string __PropertyName__ = default;
            int __Key__ = default;
            byte[] __ObjectBytes__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __PropertyName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        // A key outside the int range makes ReadInt32 throw.
                        __Key__ = reader.ReadInt32();
                        break;
                    case 3:
                        __ObjectBytes__ = formatterResolver.GetFormatterWithVerify<byte[]>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // Key stays 0 when the array was too short to reach it, which cannot be told apart
            // from a real key of 0.
            var __result = new global::Models.Msgs.ClientSyncIntKeyDictionaryAddMsg();
            __result.SyncId = __SyncId__;
            __result.PropertyName = __PropertyName__;
            __result.Key = __Key__;
            __result.ObjectBytes = __ObjectBytes__;
            return __result;
        }
    }

    /// <summary>
    /// Int-keyed dictionary remove layout is [SyncId, PropertyName, Key, ItemSyncId]; the removed
    /// entry is named by both its key and its own sync id.
    /// </summary>
    public sealed class ClientSyncIntKeyDictionaryRemoveMsgFormatter : IMessagePackFormatter<ClientSyncIntKeyDictionaryRemoveMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncIntKeyDictionaryRemoveMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.PropertyName, options);
            writer.Write(value.Key);
            // ItemSyncId takes the fourth position that ObjectBytes holds in the add message, so
            // add and remove arrays have the same length but are not interchangeable.
            writer.Write(value.ItemSyncId);
        }

        /// <summary>
        /// Missing positions default to 0, so a truncated array yields Key 0 and ItemSyncId 0
        /// rather than failing.
        /// </summary>
        public ClientSyncIntKeyDictionaryRemoveMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            long __SyncId__ = default;
            string __PropertyName__ = default;
            int __Key__ = default;
            long __ItemSyncId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __PropertyName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __Key__ = reader.ReadInt32();
                        break;
                    case 3:
                        __ItemSyncId__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The message is built only after all positions are consumed, so an exception midway
            // returns no partial message.
            var __result = new global::Models.Msgs.ClientSyncIntKeyDictionaryRemoveMsg();
            __result.SyncId = __SyncId__;
            __result.PropertyName = __PropertyName__;
            __result.Key = __Key__;
            __result.ItemSyncId = __ItemSyncId__;
            return __result;
        }
    }

    /// <summary>
    /// Long-keyed dictionary add uses the same layout as the int-keyed one, with a 64-bit Key.
    /// </summary>
    public sealed class ClientSyncLongKeyDictionaryAddMsgFormatter : IMessagePackFormatter<ClientSyncLongKeyDictionaryAddMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncLongKeyDictionaryAddMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.PropertyName, options);
            // Uses the same compact integer encoding as the int key. An int-keyed and a long-keyed
            // message with the same small key therefore look identical on the wire; only the
            // formatter chosen tells them apart.
            writer.Write(value.Key);
            formatterResolver.GetFormatterWithVerify<byte[]>().Serialize(ref writer, value.ObjectBytes, options);
        }

        public ClientSyncLongKeyDictionaryAddMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            long __SyncId__ = default;
            string __PropertyName__ = default;
            long __Key__ = default;
            byte[] __ObjectBytes__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __PropertyName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        // Reads the full 64-bit range, so a key written by the int-keyed variant
                        // also reads here without loss.
                        __Key__ = reader.ReadInt64();
                        break;
                    case 3:
                        __ObjectBytes__ = formatterResolver.GetFormatterWithVerify<byte[]>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.ClientSyncLongKeyDictionaryAddMsg();
            __result.SyncId = __SyncId__;
            __result.PropertyName = __PropertyName__;
            __result.Key = __Key__;
            __result.ObjectBytes = __ObjectBytes__;
            return __result;
        }
    }

    /// <summary>
    /// Long-keyed dictionary remove layout is [SyncId, PropertyName, Key, ItemSyncId], with every
    /// integer 64-bit.
    /// </summary>
    public sealed class ClientSyncLongKeyDictionaryRemoveMsgFormatter : IMessagePackFormatter<ClientSyncLongKeyDictionaryRemoveMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncLongKeyDictionaryRemoveMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.PropertyName, options);
            writer.Write(value.Key);
            // Three of the four positions are integers here, and each Read call demands its own
            // type, so a string in an integer position throws.
            writer.Write(value.ItemSyncId);
        }

        /// <summary>
        /// A nil array throws, and a short array leaves the unread fields at 0 or null.
        /// </summary>
        public ClientSyncLongKeyDictionaryRemoveMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            long __SyncId__ = default;
            string __PropertyName__ = default;
            long __Key__ = default;
            long __ItemSyncId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __PropertyName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __Key__ = reader.ReadInt64();
                        break;
                    case 3:
                        // ItemSyncId shares position 3 with the int-keyed remove layout; only the
                        // Key width differs.
                        __ItemSyncId__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.ClientSyncLongKeyDictionaryRemoveMsg();
            __result.SyncId = __SyncId__;
            __result.PropertyName = __PropertyName__;
            __result.Key = __Key__;
            __result.ItemSyncId = __ItemSyncId__;
            return __result;
        }
    }

    /// <summary>
    /// String-keyed dictionary add layout is [SyncId, PropertyName, Key, ObjectBytes], with Key
    /// written through the string formatter.
    /// </summary>
    public sealed class ClientSyncStrKeyDictionaryAddMsgFormatter : IMessagePackFormatter<ClientSyncStrKeyDictionaryAddMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncStrKeyDictionaryAddMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.PropertyName, options);
            // A null key is written as nil and round-trips as null, not as an empty string.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Key, options);
            formatterResolver.GetFormatterWithVerify<byte[]>().Serialize(ref writer, value.ObjectBytes, options);
        }

        public ClientSyncStrKeyDictionaryAddMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            long __SyncId__ = default;
            string __PropertyName__ = default;
            string __Key__ = default;
            byte[] __ObjectBytes__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __PropertyName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        // Key is read with the same string formatter, so this position must hold a
                        // string or nil.
                        __Key__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __ObjectBytes__ = formatterResolver.GetFormatterWithVerify<byte[]>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.ClientSyncStrKeyDictionaryAddMsg();
            __result.SyncId = __SyncId__;
            __result.PropertyName = __PropertyName__;
            __result.Key = __Key__;
            __result.ObjectBytes = __ObjectBytes__;
            return __result;
        }
    }

    /// <summary>
    /// String-keyed dictionary remove layout is [SyncId, PropertyName, Key, ItemSyncId].
    /// </summary>
    public sealed class ClientSyncStrKeyDictionaryRemoveMsgFormatter : IMessagePackFormatter<ClientSyncStrKeyDictionaryRemoveMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncStrKeyDictionaryRemoveMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.PropertyName, options);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Key, options);
            // ItemSyncId goes last, as in the other remove layouts, so every remove message ends
            // with the item's sync id.
            writer.Write(value.ItemSyncId);
        }

        /// <summary>
        /// Decoding mirrors Serialize position for position; changing one without the other shifts
        /// Key and ItemSyncId into the wrong fields, which misreads or throws.
        /// </summary>
        public ClientSyncStrKeyDictionaryRemoveMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            long __SyncId__ = default;
            string __PropertyName__ = default;
            string __Key__ = default;
            long __ItemSyncId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __PropertyName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __Key__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __ItemSyncId__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var __result = new global::Models.Msgs.ClientSyncStrKeyDictionaryRemoveMsg();
            __result.SyncId = __SyncId__;
            __result.PropertyName = __PropertyName__;
            __result.Key = __Key__;
            __result.ItemSyncId = __ItemSyncId__;
            return __result;
        }
    }

    /// <summary>
    /// List add layout is [SyncId, PropertyName, ObjectBytes]; with no key, the array has three
    /// elements instead of four.
    /// </summary>
    public sealed class ClientSyncListAddMsgFormatter : IMessagePackFormatter<ClientSyncListAddMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncListAddMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header says three, matching the three writes below, while the dictionary
            // formatters write four.
            writer.WriteArrayHeader(3);
            writer.Write(value.SyncId);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.PropertyName, options);
            formatterResolver.GetFormatterWithVerify<byte[]>().Serialize(ref writer, value.ObjectBytes, options);
        }

        /// <summary>
        /// A fourth element, if present, is skipped by the default branch.
        /// </summary>
        public ClientSyncListAddMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            long __SyncId__ = default;
            string __PropertyName__ = default;
            byte[] __ObjectBytes__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        // SyncId is read first in every layout, so position 0 always carries it.
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __PropertyName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __ObjectBytes__ = formatterResolver.GetFormatterWithVerify<byte[]>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // ObjectBytes is null when the array stopped before position 2.
            var __result = new global::Models.Msgs.ClientSyncListAddMsg();
            __result.SyncId = __SyncId__;
            __result.PropertyName = __PropertyName__;
            __result.ObjectBytes = __ObjectBytes__;
            return __result;
        }
    }

    /// <summary>
    /// List remove layout is [SyncId, PropertyName, ItemSyncId]; it carries only the item's sync
    /// id, with no key or index.
    /// </summary>
    public sealed class ClientSyncListRemoveMsgFormatter : IMessagePackFormatter<ClientSyncListRemoveMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncListRemoveMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.SyncId);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.PropertyName, options);
            // ItemSyncId sits at position 2 here, not 3 as in the dictionary remove messages.
            writer.Write(value.ItemSyncId);
        }

        /// <summary>
        /// Follows the same scheme: nil throws, missing positions default to 0 or null, and extra
        /// ones are skipped.
        /// </summary>
        public ClientSyncListRemoveMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            long __SyncId__ = default;
            string __PropertyName__ = default;
            long __ItemSyncId__ = default;
            for (int i = 0; i < length; i++)
            {
                switch(i)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __PropertyName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        // Read as a 64-bit integer, so a float or string in this position throws.
                        __ItemSyncId__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // A two-element array leaves ItemSyncId at 0.
            var __result = new global::Models.Msgs.ClientSyncListRemoveMsg();
            __result.SyncId = __SyncId__;
            __result.PropertyName = __PropertyName__;
            __result.ItemSyncId = __ItemSyncId__;
            return __result;
        }
    }
}
