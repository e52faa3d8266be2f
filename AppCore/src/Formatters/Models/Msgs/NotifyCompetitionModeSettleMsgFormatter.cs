/*
 * Converts a NotifyCompetitionModeSettleMsg to and from a three-element MessagePack array:
 * WinnerUnion, FightId, then Results. WinnerUnion and FightId are written directly as integers.
 * The Results list goes through the resolver's formatter for a list of CompetitionModeSettleInfo,
 * which encodes each entry with that element type's formatter.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    using global::System;
    using global::MessagePack;


    public sealed class NotifyCompetitionModeSettleMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyCompetitionModeSettleMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyCompetitionModeSettleMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.WinnerUnion);
            // FightId is a 64-bit value, yet small values stay compact: an id of 42 is one byte.
            writer.Write(value.FightId);
            // A null Results list is written as nil and reads back as null. An empty list becomes
            // an empty array and reads back as an empty list.
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Msgs.CompetitionModeSettleInfo>>().Serialize(ref writer, value.Results, options);
        }

        public global::Models.Msgs.NotifyCompetitionModeSettleMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // Missing trailing slots keep their defaults. A 2-element array, for example, leaves
            // Results null.
            var length = reader.ReadArrayHeader();
            var __WinnerUnion__ = default(int);
            var __FightId__ = default(System.Int64);
            var __Results__ = default(global::System.Collections.Generic.List<global::Models.Msgs.CompetitionModeSettleInfo>);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __WinnerUnion__ = reader.ReadInt32();
                        break;
                    case 1:
                        // ReadInt64 accepts any integer encoding that fits in a long, so FightId
                        // values written in a narrower form still read back.
                        __FightId__ = reader.ReadInt64();
                        break;
                    case 2:
                        __Results__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Msgs.CompetitionModeSettleInfo>>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Indices past 2 are skipped, so longer arrays still decode.
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyCompetitionModeSettleMsg();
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
