using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace Common
{
    public static class FastBinaryConverter
    {
        /// <summary>
        /// Writes the value's in-memory bytes (little-endian on the supported platforms) at
        /// buffer[offset]; a buffer too short throws.
        /// </summary>
        public static void ToBytes<T>(T value, byte[] buffer, int offset, out int count) where T : unmanaged
        {
            MemoryMarshal.Write(buffer.AsSpan(offset), in value);
            count = Unsafe.SizeOf<T>();
        }

        /// <summary>
        /// A 4-byte UTF-8 byte length, then the UTF-8 bytes; null is written as an empty string.
        /// </summary>
        public static void ToBytes(string value, byte[] buffer, int offset, out int count)
        {
            var length = Encoding.UTF8.GetBytes(value ?? string.Empty, buffer.AsSpan(offset + 4));
            ToBytes(length, buffer, offset, out count);
            count += length;
        }
    }
}
