/*
 * Writes a Vec3 as a three-element MessagePack array of x, y and z, and reads arrays of any length
 * back into a new Vec3.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.UnityEngine
{
    public sealed class Vec3Formatter : IMessagePackFormatter<global::UnityEngine.Vec3>
    {
        public void Serialize(ref MessagePackWriter writer, global::UnityEngine.Vec3 value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            // The element order, x, y then z, must match the case indexes in Deserialize.
            writer.WriteArrayHeader(3);
            writer.Write(value.x);
            writer.Write(value.y);
            writer.Write(value.z);
        }

        public global::UnityEngine.Vec3 Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil value is rejected with InvalidOperationException instead of producing a Vec3.
            if (reader.TryReadNil()) throw new InvalidOperationException("typecode is null, struct not supported");

            IFormatterResolver formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Missing elements stay 0: the two-element array [1.5, 2.5] gives x 1.5, y 2.5 and z
            // 0.
            float x = default;
            float y = default;
            float z = default;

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
                    case 2:
                        z = reader.ReadSingle();
                        continue;
                    default:
                        // Extra elements are skipped, so in [1.5, 2.5, 3.5, 4.5] the 4.5 is read
                        // past and ignored.
                        reader.Skip();
                        continue;
                }
            }

            return new global::UnityEngine.Vec3()
            {
                x = x,
                y = y,
                z = z
            };
        }
    }
}
