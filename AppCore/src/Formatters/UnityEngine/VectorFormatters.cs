/*
 * Serializes Unity Vector2 and Vector3 as fixed-length MessagePack arrays of floats in x, y, z
 * order, and reads them back by position. Deserialize accepts arrays of another length: missing
 * trailing components stay 0 and extra elements are skipped. A nil value throws, because the
 * result is a non-nullable struct.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.UnityEngine
{
    public sealed class Vector2Formatter : IMessagePackFormatter<global::UnityEngine.Vector2>
    {
        public void Serialize(ref MessagePackWriter writer, global::UnityEngine.Vector2 value, MessagePackSerializerOptions options)
        {
            // The header count must match the number of Write calls that follow, or the stream can
            // no longer be read.
            writer.WriteArrayHeader(2);
            writer.Write(value.x);
            writer.Write(value.y);
        }

        public global::UnityEngine.Vector2 Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new InvalidOperationException("typecode is null, struct not supported");

            // Components are matched by index, so [1.5] yields (1.5, 0), and [1, 2, 3] yields (1,
            // 2) after the 3 is skipped.
            var length = reader.ReadArrayHeader();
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
                        // Skip consumes the whole unexpected element, so the reader stays aligned
                        // for whatever follows the array.
                        reader.Skip();
                        continue;
                }
            }

            return new global::UnityEngine.Vector2(x, y);
        }
    }

    public sealed class Vector3Formatter : IMessagePackFormatter<global::UnityEngine.Vector3>
    {
        public void Serialize(ref MessagePackWriter writer, global::UnityEngine.Vector3 value, MessagePackSerializerOptions options)
        {
            writer.WriteArrayHeader(3);
            writer.Write(value.x);
            writer.Write(value.y);
            writer.Write(value.z);
        }

        public global::UnityEngine.Vector3 Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new InvalidOperationException("typecode is null, struct not supported");

            // Same positional scheme as Vector2: a two-element array gives z = 0, and a fourth
            // element is skipped.
            var length = reader.ReadArrayHeader();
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
                        reader.Skip();
                        continue;
                }
            }

            return new global::UnityEngine.Vector3(x, y, z);
        }
    }
}
