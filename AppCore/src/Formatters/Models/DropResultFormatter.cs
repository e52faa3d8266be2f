/*
 * Maps a DropResult to a three-element array holding its DropType, an integer value and a string
 * value, and back. The DropType goes through the resolver's formatter, so that resolver sets its
 * wire form, while the integer is written directly.
 */
using MessagePack;
using System;
using MessagePack.Formatters;
using Models;


namespace AppCore.Formatters.Models
{
    public sealed class DropResultFormatter : IMessagePackFormatter<global::Models.DropResult>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.DropResult value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var resolver = options.Resolver;
            writer.WriteArrayHeader(3);
            resolver.GetFormatterWithVerify<global::Models.DropType>().Serialize(ref writer, value.Type, options);
            // Both value slots are written for every DropResult, whatever its Type, so readers can
            // rely on index 1 being the integer and index 2 the string.
            writer.Write(value.IntValue);
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.StrValue, options);
        }

        public global::Models.DropResult Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil in place of the array returns null without reading further.
            if (reader.TryReadNil())
            {
                return null;
            }

            var resolver = options.Resolver;
            int size = reader.ReadArrayHeader();
            global::Models.DropType type = default;
            int intValue = default;
            System.String strValue = default;

            // The loop walks the declared element count; for example, a four-element array reads
            // Type, IntValue and StrValue, then skips the fourth element.
            for (int ii = 0; ii < size; ii++)
            {
                switch (ii)
                {
                    case 0:
                        type = resolver.GetFormatterWithVerify<global::Models.DropType>().Deserialize(ref reader, options);
                        continue;
                    case 1:
                        intValue = reader.ReadInt32();
                        continue;
                    case 2:
                        strValue = resolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }
            return new global::Models.DropResult()
            {
                Type = type,
                IntValue = intValue,
                StrValue = strValue,
            };
        }
    }
}
