/*
 * Converts a NotifyRoomModeSettleMsg to and from a three-element MessagePack array: WinnerUnion,
 * FightId, then Results, a list of RoomModeSettleInfo. The list is passed to the resolver's
 * formatter for that list type. This formatter fixes only the slot order.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    using global::System;
    using global::MessagePack;


    public sealed class NotifyRoomModeSettleMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyRoomModeSettleMsg>
    {

        /// <summary>
        /// value must be non-null. A null Results is written as nil and an empty one as an empty
        /// array.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyRoomModeSettleMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // This header count must equal the three values written below.
            writer.WriteArrayHeader(3);
            writer.Write(value.WinnerUnion);
            writer.Write(value.FightId);
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Msgs.RoomModeSettleInfo>>().Serialize(ref writer, value.Results, options);
        }

        public global::Models.Msgs.NotifyRoomModeSettleMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // A nil token in place of the array ends in InvalidOperationException.
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // If the array is shorter than three, the absent fields stay 0 or null.
            var __WinnerUnion__ = default(int);
            var __FightId__ = default(System.Int64);
            var __Results__ = default(global::System.Collections.Generic.List<global::Models.Msgs.RoomModeSettleInfo>);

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
                        // This call fails if the resolver has no formatter for this list type.
                        __Results__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Msgs.RoomModeSettleInfo>>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Trailing elements beyond index 2 are skipped.
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyRoomModeSettleMsg();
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
