using System;
using System.Buffers;

namespace Common
{
    /// <summary>
    /// Hands out segments of pooled arrays whose Count is exactly the requested size.
    /// </summary>
    public class ByteArrayPool : Singleton<ByteArrayPool>
    {
        public ArraySegment<byte> Rent(int size)
        {
            return new ArraySegment<byte>(ArrayPool<byte>.Shared.Rent(size), 0, size);
        }

        public void Return(ArraySegment<byte> segment)
        {
            if (segment.Array != null)
            {
                ArrayPool<byte>.Shared.Return(segment.Array);
            }
        }
    }
}
