/*
 * Converts a PlayerInfo to and from a positional MessagePack array, where each field's place in
 * the array, not a key, identifies it. Serialize writes nil for null, or a header and one value
 * per field. Deserialize reads the header, fills locals by index through a switch, and then builds
 * a new object. Strings, Sex and ClientOperatingSystem go through formatters taken from
 * options.Resolver, so both ends need a resolver that can supply them. BlockFormatter nests this
 * layout at its index 2. No state is kept between calls.
 */
using MessagePack;
using System;
using MessagePack.Formatters;
using Models;


namespace AppCore.Formatters.Models
{
    /// <summary>
    /// Writes a PlayerInfo as a 22-element array. Indexes 0 to 4 follow the same layout as
    /// ChatContact, and the order must match the switch cases in Deserialize exactly.
    /// </summary>
    public sealed class PlayerInfoFormatter : IMessagePackFormatter<global::Models.PlayerInfo>
    {
        /// <summary>
        /// Values are written in the index order that Deserialize's switch expects, so any
        /// container that nests a PlayerInfo, such as Block, stays aligned with the reader.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, global::Models.PlayerInfo value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            // GetFormatterWithVerify throws when the resolver has no formatter for the requested
            // type, so a resolver that lacks any of the three nested types fails the whole write.
            var resolver = options.Resolver;
            // Must equal the 22 values written below. Appending a field means bumping this count
            // and adding a matching case at index 22.
            writer.WriteArrayHeader(22);
            writer.Write(value.UserId);
            // The string formatter writes a null NickName as nil, and the reader's string
            // formatter turns that back into null rather than an empty string.
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.NickName, options);
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.HeadIcon, options);
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.HeadFrame, options);
            resolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
            writer.Write(value.Age);
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Signature, options);
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.City, options);
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.CurrentHero, options);
            // Indexes 9 to 16 are eight ints in a row. Swapping two of them still reads without
            // error but silently moves values between fields, for example Score landing in
            // DivisionExp.
            writer.Write(value.Score);
            writer.Write(value.DivisionExp);
            writer.Write(value.MaxScore);
            writer.Write(value.MaxDivisionExp);
            writer.Write(value.FunTimes);
            writer.Write(value.FunWinTimes);
            writer.Write(value.CompetitionTimes);
            writer.Write(value.CompetitionWinTimes);
            // Indexes 17 to 19 are booleans and must be read with ReadBoolean in the same order.
            writer.Write(value.IsOnline);
            writer.Write(value.InRoom);
            writer.Write(value.IsFighting);
            // DaysAgoLogin is a float and is written as a MessagePack float, so the reader uses
            // ReadSingle at index 20.
            writer.Write(value.DaysAgoLogin);
            resolver.GetFormatterWithVerify<global::BaseTypes.ClientOperatingSystem>().Serialize(ref writer, value.OperatingSystem, options);
        }

        /// <summary>
        /// Returns a new PlayerInfo on each call. Values are gathered into locals and assigned only
        /// at the end, so a read that throws partway through leaves no partly built object.
        /// </summary>
        public global::Models.PlayerInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // TryReadNil consumes the token only when it is nil; otherwise the reader stays on the
            // array header that the next step reads.
            if (reader.TryReadNil())
            {
                return null;
            }

            var resolver = options.Resolver;
            // Any index not present in the array leaves its field at the default: 0, false, null
            // or the enum's zero value.
            int size = reader.ReadArrayHeader();
            int userId = default;
            System.String nickName = default;
            System.String headIcon = default;
            System.String headFrame = default;
            global::Models.Sex sex = default;
            int age = default;
            System.String signature = default;
            System.String city = default;
            System.String currentHero = default;
            int score = default;
            int divisionExp = default;
            int maxScore = default;
            int maxDivisionExp = default;
            int funTimes = default;
            int funWinTimes = default;
            int competitionTimes = default;
            int competitionWinTimes = default;
            bool isOnline = default;
            bool inRoom = default;
            bool isFighting = default;
            float daysAgoLogin = default;
            global::BaseTypes.ClientOperatingSystem operatingSystem = default;

            // The loop runs once for each element the sender declared, not a fixed 22 times. A
            // size of 24 reads indexes 0 to 21 into fields and sends 22 and 23 to the default
            // branch, while a size of 0 returns a profile with every field at its default.
            for (int ii = 0; ii < size; ii++)
            {
                switch (ii)
                {
                    case 0:
                        userId = reader.ReadInt32();
                        continue;
                    case 1:
                        nickName = resolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        continue;
                    case 2:
                        headIcon = resolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        headFrame = resolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        continue;
                    // Each case number mirrors the write order in Serialize. A case that reads the
                    // wrong type throws, but one that reads the right type at the wrong index
                    // misplaces data without any error.
                    case 4:
                        sex = resolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                        continue;
                    case 5:
                        // ReadInt32 throws if the element is not an integer that fits in int. For
                        // example, a string at index 5 fails the whole profile.
                        age = reader.ReadInt32();
                        continue;
                    case 6:
                        signature = resolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        continue;
                    case 7:
                        city = resolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        continue;
                    case 8:
                        currentHero = resolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        continue;
                    case 9:
                        score = reader.ReadInt32();
                        continue;
                    case 10:
                        divisionExp = reader.ReadInt32();
                        continue;
                    case 11:
                        maxScore = reader.ReadInt32();
                        continue;
                    case 12:
                        maxDivisionExp = reader.ReadInt32();
                        continue;
                    case 13:
                        funTimes = reader.ReadInt32();
                        continue;
                    case 14:
                        funWinTimes = reader.ReadInt32();
                        continue;
                    case 15:
                        competitionTimes = reader.ReadInt32();
                        continue;
                    case 16:
                        competitionWinTimes = reader.ReadInt32();
                        continue;
                    case 17:
                        isOnline = reader.ReadBoolean();
                        continue;
                    case 18:
                        inRoom = reader.ReadBoolean();
                        continue;
                    case 19:
                        isFighting = reader.ReadBoolean();
                        continue;
                    case 20:
                        daysAgoLogin = reader.ReadSingle();
                        continue;
                    // Index 21 is the last case handled here, so it is read only when the declared
                    // size is at least 22.
                    case 21:
                        operatingSystem = resolver.GetFormatterWithVerify<global::BaseTypes.ClientOperatingSystem>().Deserialize(ref reader, options);
                        continue;
                    default:
                        // Extra trailing elements from a newer writer are skipped rather than
                        // rejected.
                        reader.Skip();
                        continue;
                }
            }
            // The initializer assigns all 22 properties, including those left at their defaults,
            // so the result never keeps values that PlayerInfo's constructor or field initializers
            // may set.
            return new global::Models.PlayerInfo()
            {
                UserId = userId,
                NickName = nickName,
                HeadIcon = headIcon,
                HeadFrame = headFrame,
                Sex = sex,
                Age = age,
                Signature = signature,
                City = city,
                CurrentHero = currentHero,
                Score = score,
                DivisionExp = divisionExp,
                MaxScore = maxScore,
                MaxDivisionExp = maxDivisionExp,
                FunTimes = funTimes,
                FunWinTimes = funWinTimes,
                CompetitionTimes = competitionTimes,
                CompetitionWinTimes = competitionWinTimes,
                IsOnline = isOnline,
                InRoom = inRoom,
                IsFighting = isFighting,
                DaysAgoLogin = daysAgoLogin,
                OperatingSystem = operatingSystem,
            };
        }
    }
}
