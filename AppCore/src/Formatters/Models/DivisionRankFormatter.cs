/*
 * Serializes a DivisionRank row as an eight-element positional array: place, user id, nickname,
 * head icon, head frame, Sex, division experience and win rate. The integers and the float are
 * written directly through the writer, while the strings and Sex use formatters from the options'
 * resolver. Deserialize builds the object only after the whole array is read, so all fields are
 * assigned together at the end.
 */
using MessagePack;
using System;
using MessagePack.Formatters;
using Models;


namespace AppCore.Formatters.Models
{
    public sealed class DivisionRankFormatter : IMessagePackFormatter<global::Models.DivisionRank>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.DivisionRank value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var resolver = options.Resolver;
            writer.WriteArrayHeader(8);
            writer.Write(value.Place);
            writer.Write(value.UserId);
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.NickName, options);
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.HeadIcon, options);
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.HeadFrame, options);
            resolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
            // WinRate is written with the float overload and read back with ReadSingle at index 7,
            // so both sides must keep it at that position.
            writer.Write(value.DivisionExp);
            writer.Write(value.WinRate);
        }

        public global::Models.DivisionRank Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var resolver = options.Resolver;
            int size = reader.ReadArrayHeader();
            int place = default;
            int userId = default;
            System.String nickName = default;
            System.String headIcon = default;
            System.String headFrame = default;
            global::Models.Sex sex = default;
            int divisionExp = default;
            float winRate = default;

            // Each index maps to one field; ReadInt32 throws if the stored integer does not fit in
            // an int, which stops the whole deserialization.
            for (int ii = 0; ii < size; ii++)
            {
                switch (ii)
                {
                    case 0:
                        place = reader.ReadInt32();
                        continue;
                    case 1:
                        userId = reader.ReadInt32();
                        continue;
                    case 2:
                        nickName = resolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        headIcon = resolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        continue;
                    case 4:
                        headFrame = resolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        continue;
                    case 5:
                        sex = resolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                        continue;
                    case 6:
                        divisionExp = reader.ReadInt32();
                        continue;
                    case 7:
                        // An array of only seven elements leaves WinRate at 0, and elements from
                        // index 8 onward fall to the default branch and are skipped.
                        winRate = reader.ReadSingle();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }
            // The object is built with an initializer only after the loop, so the type needs a
            // public parameterless constructor and settable properties.
            return new global::Models.DivisionRank()
            {
                Place = place,
                UserId = userId,
                NickName = nickName,
                HeadIcon = headIcon,
                HeadFrame = headFrame,
                Sex = sex,
                DivisionExp = divisionExp,
                WinRate = winRate,
            };
        }
    }
}
