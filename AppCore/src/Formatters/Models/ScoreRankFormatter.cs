/*
 * Converts ScoreRank to and from an eight-element MessagePack array: Place, UserId, NickName,
 * HeadIcon, HeadFrame, Sex, Score and WinRate, in that order. A null value is written as nil and
 * read back as null. Ints and the float are written directly by the writer. Strings and the Sex
 * value go through formatters from options.Resolver, so their encoding follows that resolver.
 * Deserialize fills locals by slot index, skips extra slots and leaves missing ones at their
 * defaults.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models
{
    public sealed class ScoreRankFormatter : IMessagePackFormatter<global::Models.ScoreRank>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.ScoreRank value, MessagePackSerializerOptions options)
        {
            // Null is encoded as one nil token in place of the array, and Deserialize maps it back
            // to null.
            if (value == null) { writer.WriteNil(); return; }

            var formatterResolver = options.Resolver;
            // Eight slots. The count and the write order form the contract with Deserialize's case
            // numbers.
            writer.WriteArrayHeader(8);
            writer.Write(value.Place);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadIcon, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadFrame, options);
            // Sex is encoded by whatever formatter the resolver returns for that type.
            // GetFormatterWithVerify throws if the resolver has none.
            formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
            writer.Write(value.Score);
            // WinRate is a float, written here and read back at slot 7 with ReadSingle.
            writer.Write(value.WinRate);
        }

        public global::Models.ScoreRank Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) { return null; }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Place__ = default(int);
            var __UserId__ = default(int);
            var __NickName__ = default(string);
            var __HeadIcon__ = default(string);
            var __HeadFrame__ = default(string);
            var __Sex__ = default(global::Models.Sex);
            var __Score__ = default(int);
            var __WinRate__ = default(float);

            // Worked case: a five-element array fills Place through HeadFrame and leaves Sex at
            // its default, Score 0 and WinRate 0. A nine-element array reads all eight fields and
            // skips slot 8.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // ReadInt32 throws if the stored integer does not fit in an int, and the
                        // same applies to UserId and Score.
                        __Place__ = reader.ReadInt32();
                        break;
                    case 1:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __NickName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __HeadIcon__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __HeadFrame__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 5:
                        // The Sex slot must be read with the same resolver formatter Serialize
                        // used, or the value will not come back as written.
                        __Sex__ = formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                        break;
                    case 6:
                        __Score__ = reader.ReadInt32();
                        break;
                    case 7:
                        __WinRate__ = reader.ReadSingle();
                        break;
                    default:
                        // Skip consumes one whole value, nested ones included, so later slots stay
                        // aligned.
                        reader.Skip();
                        break;
                }
            }

            // Assignment follows the loop, so fields absent from the input keep the defaults of
            // their locals.
            var ____result = new global::Models.ScoreRank();
            ____result.Place = __Place__;
            ____result.UserId = __UserId__;
            ____result.NickName = __NickName__;
            ____result.HeadIcon = __HeadIcon__;
            ____result.HeadFrame = __HeadFrame__;
            ____result.Sex = __Sex__;
            ____result.Score = __Score__;
            ____result.WinRate = __WinRate__;
            return ____result;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
