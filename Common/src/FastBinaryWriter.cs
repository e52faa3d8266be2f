/*
 * Writes primitive values, strings and raw byte ranges one after another into a byte segment that
 * the caller supplies. Each typed Write passes the target array and the absolute index
 * Buffer.Offset + Position to FastBinaryConverter.ToBytes. ToBytes reports how many bytes it
 * produced, and Position then advances by that count, so consecutive writes land back to back.
 * Because this is a struct, a copy has its own Position: writing through a copy, such as one
 * passed by value, does not advance the original.
 */
using System;
using System.Linq;

namespace Common
{
    public struct FastBinaryWriter
    {
        /// <summary>
        /// Offset of the next write, counted from Buffer.Offset rather than from the start of the
        /// underlying array; setting it rewinds or skips.
        /// </summary>
        public int Position { get; set; }
        public ArraySegment<byte> Buffer { get; set; }

        public void Write(bool value)
        {
            int count;
            // ToBytes hands back through count the number of bytes it wrote, and Position moves by
            // exactly that amount; every typed overload below follows this pattern.
            FastBinaryConverter.ToBytes(value, this.Buffer.Array, this.Buffer.Offset + this.Position, out count);
            this.Position += count;
        }

        public void Write(byte value)
        {
            int count;
            FastBinaryConverter.ToBytes(value, this.Buffer.Array, this.Buffer.Offset + this.Position, out count);
            this.Position += count;
        }

        public void Write(sbyte value)
        {
            int count;
            FastBinaryConverter.ToBytes(value, this.Buffer.Array, this.Buffer.Offset + this.Position, out count);
            this.Position += count;
        }

        public void Write(char value)
        {
            int count;
            FastBinaryConverter.ToBytes(value, this.Buffer.Array, this.Buffer.Offset + this.Position, out count);
            this.Position += count;
        }

        public void Write(short value)
        {
            int count;
            FastBinaryConverter.ToBytes(value, this.Buffer.Array, this.Buffer.Offset + this.Position, out count);
            this.Position += count;
        }

        public void Write(ushort value)
        {
            int count;
            FastBinaryConverter.ToBytes(value, this.Buffer.Array, this.Buffer.Offset + this.Position, out count);
            this.Position += count;
        }

        public void Write(int value)
        {
            int count;
            FastBinaryConverter.ToBytes(value, this.Buffer.Array, this.Buffer.Offset + this.Position, out count);
            this.Position += count;
        }

        public void Write(uint value)
        {
            int count;
            FastBinaryConverter.ToBytes(value, this.Buffer.Array, this.Buffer.Offset + this.Position, out count);
            this.Position += count;
        }

        public void Write(long value)
        {
            int count;
            FastBinaryConverter.ToBytes(value, this.Buffer.Array, this.Buffer.Offset + this.Position, out count);
            this.Position += count;
        }

        public void Write(ulong value)
        {
            int count;
            FastBinaryConverter.ToBytes(value, this.Buffer.Array, this.Buffer.Offset + this.Position, out count);
            this.Position += count;
        }

        public void Write(float value)
        {
            int count;
            // The float is widened to double before conversion, so it is stored in the double form
            // and takes as many bytes as a double write.
            FastBinaryConverter.ToBytes((double)value, this.Buffer.Array, this.Buffer.Offset + this.Position, out count);
            this.Position += count;
        }

        public void Write(double value)
        {
            int count;
            FastBinaryConverter.ToBytes(value, this.Buffer.Array, this.Buffer.Offset + this.Position, out count);
            this.Position += count;
        }

        public void Write(decimal value)
        {
            int count;
            FastBinaryConverter.ToBytes(value, this.Buffer.Array, this.Buffer.Offset + this.Position, out count);
            this.Position += count;
        }

        public void Write(string value)
        {
            int count;
            FastBinaryConverter.ToBytes(value, this.Buffer.Array, this.Buffer.Offset + this.Position, out count);
            this.Position += count;
        }

        public void Write(ArraySegment<byte> buffer)
        {
            // Copies the segment's own Count bytes starting at its Offset, not the whole backing
            // array.
            this.Write(buffer.Array, buffer.Offset, buffer.Count);
        }

        public void Write(byte[] buffer)
        {
            // Only the raw bytes are written and no length is recorded, so a reader must learn the
            // size some other way.
            this.Write(buffer, 0, buffer.Length);
        }

        public void Write(byte[] buffer, int offset, int size)
        {
            // Array.Copy throws when the destination lacks room for size bytes, and Position then
            // stays unchanged because the increment comes after the copy.
            Array.Copy(buffer, offset, this.Buffer.Array, this.Buffer.Offset + this.Position, size);

            this.Position += size;
        }
    }
}
