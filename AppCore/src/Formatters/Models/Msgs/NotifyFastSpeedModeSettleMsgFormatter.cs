/*
 * Converts a NotifyFastSpeedModeSettleMsg to and from a three-element MessagePack array with
 * WinnerUnion, FightId and Results in that order. The Results list, of FastSpeedModeSettleInfo, is
 * encoded by the resolver's list formatter, which relies on a formatter for the element type.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    using global::System;
    using global::MessagePack;


    public sealed class NotifyFastSpeedModeSettleMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyFastSpeedModeSettleMsg>
    {

        /// <summary>
        /// value must be non-null. Results may be null, in which case it is written as nil.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyFastSpeedModeSettleMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The count of 3 must match the three values written below.
            writer.WriteArrayHeader(3);
            writer.Write(value.WinnerUnion);
            writer.Write(value.FightId);
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Msgs.FastSpeedModeSettleInfo>>().Serialize(ref writer, value.Results, options);
        }

        public global::Models.Msgs.NotifyFastSpeedModeSettleMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // A nil token instead of an array is consumed and then rejected.
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // If the array has fewer than three slots, the absent ones stay 0 or null.
            var __WinnerUnion__ = default(int);
            var __FightId__ = default(System.Int64);
            var __Results__ = default(global::System.Collections.Generic.List<global::Models.Msgs.FastSpeedModeSettleInfo>);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __WinnerUnion__ = reader.ReadInt32();
                        break;
                    case 1:
                        __FightId__ = reader.ReadInt64();
                        break;
                    case 2:
                        // GetFormatterWithVerify fails if the resolver cannot supply a formatter
                        // for this list type.
                        __Results__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Msgs.FastSpeedModeSettleInfo>>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Skipping surplus slots keeps arrays longer than three readable.
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyFastSpeedModeSettleMsg();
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
