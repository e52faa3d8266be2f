using System;
using System.Text;

namespace Common
{
    /// <summary>
    /// Copies into a segment rented from ByteArrayPool; the receiver returns it to the pool.
    /// </summary>
    public static class ByteArrayPoolExtensions
    {
        public static ArraySegment<byte> GetBytesByPool(this Encoding encoding, string value)
        {
            var segment = Singleton<ByteArrayPool>.Instance.Rent(encoding.GetByteCount(value));
            encoding.GetBytes(value, 0, value.Length, segment.Array, 0);
            return segment;
        }

        public static ArraySegment<byte> ToArrayByPool(this Span<byte> data)
        {
            var segment = Singleton<ByteArrayPool>.Instance.Rent(data.Length);
            data.CopyTo(segment.Array);
            return segment;
        }
    }
}
