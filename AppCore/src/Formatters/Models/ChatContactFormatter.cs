/*
 * Writes a ChatContact as a five-element MessagePack array and reads it back by position: user id,
 * nickname, head icon, head frame, then Sex. The strings and the Sex value go through formatters
 * taken from the options' resolver, so that resolver decides how Sex is encoded. A message's
 * sender reaches this class whenever the resolver maps ChatContact to it.
 */
using MessagePack;
using System;
using MessagePack.Formatters;
using Models;


namespace AppCore.Formatters.Models
{
    public sealed class ChatContactFormatter : IMessagePackFormatter<global::Models.ChatContact>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.ChatContact value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var resolver = options.Resolver;
            writer.WriteArrayHeader(5);
            writer.Write(value.UserId);
            // GetFormatterWithVerify throws when the resolver has no formatter for the type, so
            // serialization fails instead of skipping the field; a null string is passed on to the
            // string formatter as is.
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.NickName, options);
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.HeadIcon, options);
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.HeadFrame, options);
            resolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
        }

        public global::Models.ChatContact Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var resolver = options.Resolver;
            int size = reader.ReadArrayHeader();
            int userId = default;
            System.String nickName = default;
            System.String headIcon = default;
            System.String headFrame = default;
            global::Models.Sex sex = default;

            // Index 4 maps to Sex, and any element past it is skipped with reader.Skip, so an
            // array with more fields appended is still readable. Fields missing from a short array
            // keep their default values; for example, a three-element array leaves HeadFrame null.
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
                    case 4:
                        sex = resolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }
            return new global::Models.ChatContact()
            {
                UserId = userId,
                NickName = nickName,
                HeadIcon = headIcon,
                HeadFrame = headFrame,
                Sex = sex,
            };
        }
    }
}
