/*
 * Converts a NotifyFunModeSettleMsg to and from a three-element MessagePack array of WinnerUnion,
 * FightId and Results. Its layout matches the other settle notifications except for the element
 * type of Results, FunModeSettleInfo. The resolver's list formatter encodes that element type.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    using global::System;
    using global::MessagePack;


    public sealed class NotifyFunModeSettleMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyFunModeSettleMsg>
    {

        /// <summary>
        /// value must be non-null. A null Results list is written as nil.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyFunModeSettleMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The three here must equal the number of values written next.
            writer.WriteArrayHeader(3);
            writer.Write(value.WinnerUnion);
            writer.Write(value.FightId);
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Msgs.FunModeSettleInfo>>().Serialize(ref writer, value.Results, options);
        }

        public global::Models.Msgs.NotifyFunModeSettleMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // A nil token is consumed and turned into an InvalidOperationException.
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Slots missing from a short array leave WinnerUnion and FightId at 0 and Results
            // null.
            var __WinnerUnion__ = default(int);
            var __FightId__ = default(System.Int64);
            var __Results__ = default(global::System.Collections.Generic.List<global::Models.Msgs.FunModeSettleInfo>);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __WinnerUnion__ = reader.ReadInt32();
                        break;
                    case 1:
                        // Any integer encoding that fits in a long is accepted for FightId.
                        __FightId__ = reader.ReadInt64();
                        break;
                    case 2:
                        __Results__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Msgs.FunModeSettleInfo>>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Extra elements past index 2 are skipped so they do not disturb decoding.
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyFunModeSettleMsg();
            ____result.WinnerUnion = __WinnerUnion__;
            ____result.FightId = __FightId__;
            ____result.Results = __Results__;
            return ____result;
        }
    }


}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
