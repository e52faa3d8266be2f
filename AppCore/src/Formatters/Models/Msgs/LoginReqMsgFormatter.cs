/*
 * Converts LoginReqMsg to and from an eight-element MessagePack array. The slots are PlatformId,
 * Account, Password, Validation, Device, EnabledAntiAddiction, SharerId and OperatingSystem, in
 * that order. The ints and the bool are written directly by the writer, while the strings and the
 * ClientOperatingSystem value go through formatters from options.Resolver, so their encoding
 * follows that resolver. Deserialize reads the header, fills locals by slot index and then builds
 * the message; a nil input throws InvalidOperationException.
 */
using Models.Msgs;
using System;
using MessagePack;
using MessagePack.Formatters;

#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class LoginReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.LoginReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.LoginReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Eight slots. This count and the write order below define the positions the
            // Deserialize switch expects, so neither can be reordered alone.
            writer.WriteArrayHeader(8);
            writer.Write(value.PlatformId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Account, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Password, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Validation, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Device, options);
            // The bool is written as a MessagePack true or false token and read back at slot 5
            // with ReadBoolean.
            writer.Write(value.EnabledAntiAddiction);
            writer.Write(value.SharerId);
            // OperatingSystem is encoded by the formatter the resolver returns for
            // ClientOperatingSystem. GetFormatterWithVerify throws if the resolver has none for
            // that type.
            formatterResolver.GetFormatterWithVerify<global::BaseTypes.ClientOperatingSystem>().Serialize(ref writer, value.OperatingSystem, options);
        }

        public global::Models.Msgs.LoginReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // The header count is taken from the input, so a peer may send fewer or more than
            // eight slots.
            var length = reader.ReadArrayHeader();
            var __PlatformId__ = default(int);
            var __Account__ = default(string);
            var __Password__ = default(string);
            var __Validation__ = default(string);
            var __Device__ = default(string);
            var __EnabledAntiAddiction__ = default(bool);
            var __SharerId__ = default(int);
            var __OperatingSystem__ = default(global::BaseTypes.ClientOperatingSystem);

            // Worked case: a six-element array fills PlatformId through EnabledAntiAddiction and
            // leaves SharerId at 0 and OperatingSystem at its default. A nine-element array reads
            // the eight known slots and skips the ninth.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // ReadInt32 throws if the stored integer falls outside the int range, and
                        // the same applies to SharerId at slot 6.
                        __PlatformId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Account__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __Password__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __Validation__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __Device__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 5:
                        __EnabledAntiAddiction__ = reader.ReadBoolean();
                        break;
                    case 6:
                        __SharerId__ = reader.ReadInt32();
                        break;
                    case 7:
                        // The resolver's formatter for ClientOperatingSystem must be the same kind
                        // used by Serialize, or this slot will not read back what was written.
                        __OperatingSystem__ = formatterResolver.GetFormatterWithVerify<global::BaseTypes.ClientOperatingSystem>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Skip consumes a whole value, nested ones included, so reading stays
                        // aligned for any later slot.
                        reader.Skip();
                        break;
                }
            }

            // The message is created only after every slot is consumed, so a field missing from
            // the input keeps the default of its local.
            var ____result = new global::Models.Msgs.LoginReqMsg();
            ____result.PlatformId = __PlatformId__;
            ____result.Account = __Account__;
            ____result.Password = __Password__;
            ____result.Validation = __Validation__;
            ____result.Device = __Device__;
            ____result.EnabledAntiAddiction = __EnabledAntiAddiction__;
            ____result.SharerId = __SharerId__;
            ____result.OperatingSystem = __OperatingSystem__;
            return ____result;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
