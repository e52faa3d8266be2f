/*
 * Value struct pairing a ushort Id with a segment of bytes.
 */
using System;

namespace Common
{
    public struct Command
    {
        public ushort Id;
        public ArraySegment<byte> Bytes;
    }
}
