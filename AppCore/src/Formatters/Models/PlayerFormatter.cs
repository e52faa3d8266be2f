/*
 * Serializes a Player as a thirty-element MessagePack array and rebuilds it field by field. Scalar
 * fields go straight to the writer. Strings, the PlayerType and Sex values, and the four sync
 * dictionaries keyed by string, int and long are each handed to a formatter fetched from the
 * options' resolver. A null Player travels as nil in both directions. Deserialize collects every
 * value in a local first, and only then creates the Player and assigns its properties.
 */
namespace AppCore.Formatters.Models
{
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class PlayerFormatter : IMessagePackFormatter<global::Models.Player>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Player value, MessagePackSerializerOptions options)
        {
            // Writing a single nil and returning keeps the stream well-formed. The TryReadNil
            // check in Deserialize turns that nil back into null without reading an array header.
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            var formatterResolver = options.Resolver;
            // Thirty is the exact number of values written below. To add a field, raise this count
            // and append both the write and a matching case after index 29. Inserting in the
            // middle would shift every later position and break data written with the old layout.
            writer.WriteArrayHeader(30);
            // SyncId is the only 64-bit value here and is read back with ReadInt64 at index 0.
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            // PlayerType at index 2 and Sex at index 17 are written through the resolver rather
            // than as raw integers, so their encoding follows whatever formatter is registered for
            // those types.
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerType>().Serialize(ref writer, value.Type, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadIcon, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadFrame, options);
            writer.Write(value.Coin);
            writer.Write(value.Diamond);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Settings, options);
            writer.Write(value.LastMailId);
            // Indexes 10 to 13 hold the four dictionaries. Their inner layout is decided entirely
            // by the formatters the resolver returns for each dictionary type, and
            // GetFormatterWithVerify throws if one of them is not registered.
            formatterResolver.GetFormatterWithVerify<global::Common.StrKeySyncDictionary<global::Models.Mission>>().Serialize(ref writer, value.Missions, options);
            formatterResolver.GetFormatterWithVerify<global::Common.IntKeySyncDictionary<global::Models.Mail>>().Serialize(ref writer, value.Mails, options);
            formatterResolver.GetFormatterWithVerify<global::Common.StrKeySyncDictionary<global::Models.Hero>>().Serialize(ref writer, value.Heroes, options);
            formatterResolver.GetFormatterWithVerify<global::Common.LongKeySyncDictionary<global::Models.Material>>().Serialize(ref writer, value.Materials, options);
            // Score and DivisionExp at indexes 14 and 15, and MaxScore and MaxDivisionExp at 22
            // and 23, are separate plain integers. The writer picks the smallest MessagePack
            // integer encoding for each value, and ReadInt32 accepts any of those encodings as
            // long as the value fits in 32 bits.
            writer.Write(value.Score);
            writer.Write(value.DivisionExp);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.CurrentHero, options);
            formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
            writer.Write(value.Age);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Signature, options);
            writer.Write(value.FreeModifyTimesOfNickName);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.City, options);
            writer.Write(value.MaxScore);
            writer.Write(value.MaxDivisionExp);
            writer.Write(value.FunTimes);
            writer.Write(value.FunWinTimes);
            writer.Write(value.CompetitionTimes);
            writer.Write(value.CompetitionWinTimes);
            writer.Write(value.DivisionSeasonId);
            // EnabledGeoLocation is the last element, index 29, and the only boolean, matching the
            // ReadBoolean case.
            writer.Write(value.EnabledGeoLocation);
        }
        
        public global::Models.Player Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil marker stands for a null Player, mirroring the null branch in Serialize.
            if (reader.TryReadNil())
            {
                return null;
            }
            var formatterResolver = options.Resolver;
            // The array length read here drives the loop below. It can differ from 30 when the
            // data came from a writer with fewer or more fields.
            var __count__ = reader.ReadArrayHeader();
            // Each local starts at its type's default. Any field whose index lies beyond the array
            // length keeps that default: strings and dictionaries stay null, numbers stay 0, and
            // EnabledGeoLocation stays false.
            var __SyncId__ = default(long);
            var __UserId__ = default(int);
            var __Type__ = default(global::Models.PlayerType);
            var __NickName__ = default(string);
            var __HeadIcon__ = default(string);
            var __HeadFrame__ = default(string);
            var __Coin__ = default(int);
            var __Diamond__ = default(int);
            var __Settings__ = default(string);
            var __LastMailId__ = default(int);
            var __Missions__ = default(global::Common.StrKeySyncDictionary<global::Models.Mission>);
            var __Mails__ = default(global::Common.IntKeySyncDictionary<global::Models.Mail>);
            var __Heroes__ = default(global::Common.StrKeySyncDictionary<global::Models.Hero>);
            var __Materials__ = default(global::Common.LongKeySyncDictionary<global::Models.Material>);
            var __Score__ = default(int);
            var __DivisionExp__ = default(int);
            var __CurrentHero__ = default(string);
            var __Sex__ = default(global::Models.Sex);
            var __Age__ = default(int);
            var __Signature__ = default(string);
            var __FreeModifyTimesOfNickName__ = default(int);
            var __City__ = default(string);
            var __MaxScore__ = default(int);
            var __MaxDivisionExp__ = default(int);
            var __FunTimes__ = default(int);
            var __FunWinTimes__ = default(int);
            var __CompetitionTimes__ = default(int);
            var __CompetitionWinTimes__ = default(int);
            var __DivisionSeasonId__ = default(int);
            var __EnabledGeoLocation__ = default(bool);
            // Example: an array of 10 elements fills indexes 0 to 9, SyncId through LastMailId,
            // and leaves Missions onward at their defaults. An array of 32 elements fills all
            // thirty fields and passes the last two elements to reader.Skip.
            for (int i = 0; i < __count__; i++)
            {
                // Each case reads exactly one MessagePack value, so after case i the reader sits
                // at the start of element i+1. A case that read more or less than one value would
                // misplace every later field.
                switch (i)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __Type__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerType>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __NickName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __HeadIcon__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 5:
                        __HeadFrame__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 6:
                        __Coin__ = reader.ReadInt32();
                        break;
                    case 7:
                        __Diamond__ = reader.ReadInt32();
                        break;
                    case 8:
                        __Settings__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 9:
                        __LastMailId__ = reader.ReadInt32();
                        break;
                    case 10:
                        __Missions__ = formatterResolver.GetFormatterWithVerify<global::Common.StrKeySyncDictionary<global::Models.Mission>>().Deserialize(ref reader, options);
                        break;
                    case 11:
                        __Mails__ = formatterResolver.GetFormatterWithVerify<global::Common.IntKeySyncDictionary<global::Models.Mail>>().Deserialize(ref reader, options);
                        break;
                    case 12:
                        __Heroes__ = formatterResolver.GetFormatterWithVerify<global::Common.StrKeySyncDictionary<global::Models.Hero>>().Deserialize(ref reader, options);
                        break;
                    case 13:
                        __Materials__ = formatterResolver.GetFormatterWithVerify<global::Common.LongKeySyncDictionary<global::Models.Material>>().Deserialize(ref reader, options);
                        break;
                    case 14:
                        __Score__ = reader.ReadInt32();
                        break;
                    case 15:
                        __DivisionExp__ = reader.ReadInt32();
                        break;
                    case 16:
                        __CurrentHero__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 17:
                        __Sex__ = formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                        break;
                    case 18:
                        __Age__ = reader.ReadInt32();
                        break;
                    case 19:
                        __Signature__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 20:
                        __FreeModifyTimesOfNickName__ = reader.ReadInt32();
                        break;
                    case 21:
                        __City__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 22:
                        __MaxScore__ = reader.ReadInt32();
                        break;
                    case 23:
                        __MaxDivisionExp__ = reader.ReadInt32();
                        break;
                    case 24:
                        __FunTimes__ = reader.ReadInt32();
                        break;
                    case 25:
                        __FunWinTimes__ = reader.ReadInt32();
                        break;
                    case 26:
                        __CompetitionTimes__ = reader.ReadInt32();
                        break;
                    case 27:
                        __CompetitionWinTimes__ = reader.ReadInt32();
                        break;
                    case 28:
                        __DivisionSeasonId__ = reader.ReadInt32();
                        break;
                    case 29:
                        __EnabledGeoLocation__ = reader.ReadBoolean();
                        break;
                    // Skip consumes a whole element, including any nested array or map, so unknown
                    // trailing elements leave the read position correct.
                    default:
                        reader.Skip();
                        break;
                }
            }
            // Every property is assigned from its local, including those left at default, so any
            // value the constructor gives them is replaced.
            var ____result = new global::Models.Player();
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.Type = __Type__;
            ____result.NickName = __NickName__;
            ____result.HeadIcon = __HeadIcon__;
            ____result.HeadFrame = __HeadFrame__;
            ____result.Coin = __Coin__;
            ____result.Diamond = __Diamond__;
            ____result.Settings = __Settings__;
            ____result.LastMailId = __LastMailId__;
            ____result.Missions = __Missions__;
            ____result.Mails = __Mails__;
            ____result.Heroes = __Heroes__;
            ____result.Materials = __Materials__;
            ____result.Score = __Score__;
            ____result.DivisionExp = __DivisionExp__;
            ____result.CurrentHero = __CurrentHero__;
            ____result.Sex = __Sex__;
            ____result.Age = __Age__;
            ____result.Signature = __Signature__;
            ____result.FreeModifyTimesOfNickName = __FreeModifyTimesOfNickName__;
            ____result.City = __City__;
            ____result.MaxScore = __MaxScore__;
            ____result.MaxDivisionExp = __MaxDivisionExp__;
            ____result.FunTimes = __FunTimes__;
            ____result.FunWinTimes = __FunWinTimes__;
            ____result.CompetitionTimes = __CompetitionTimes__;
            ____result.CompetitionWinTimes = __CompetitionWinTimes__;
            ____result.DivisionSeasonId = __DivisionSeasonId__;
            ____result.EnabledGeoLocation = __EnabledGeoLocation__;
            return ____result;
        }
    }
}
