/*
 * Writes a Vec2 as a two-element MessagePack array of x then y, and reads arrays of any length
 * back into a new Vec2.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.UnityEngine
{
    public sealed class Vec2Formatter : IMessagePackFormatter<global::UnityEngine.Vec2>
    {
        public void Serialize(ref MessagePackWriter writer, global::UnityEngine.Vec2 value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            // The element order, x then y, must match the case indexes in Deserialize.
            writer.WriteArrayHeader(2);
            writer.Write(value.x);
            writer.Write(value.y);
        }

        public global::UnityEngine.Vec2 Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil value is rejected with InvalidOperationException instead of producing a Vec2.
            if (reader.TryReadNil()) throw new InvalidOperationException("typecode is null, struct not supported");

            IFormatterResolver formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Missing elements stay 0: the one-element array [1.5] gives x 1.5 and y 0.
            float x = default;
            float y = default;

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        x = reader.ReadSingle();
                        continue;
                    case 1:
                        y = reader.ReadSingle();
                        continue;
                    default:
                        // Extra elements are skipped, so [1.5, 2.5, 3.5] still reads as x 1.5 and
                        // y 2.5.
                        reader.Skip();
                        continue;
                }
            }

            return new global::UnityEngine.Vec2()
            {
                x = x,
                y = y
            };
        }
    }
}
