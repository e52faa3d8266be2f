using Common;
using MessagePack;
using System;
using System.Buffers;
using System.Buffers.Binary;

namespace Network
{
    /// <summary>
    /// One binary WebSocket message: the 2-byte little-endian message id, then the message's
    /// MessagePack body written with MessagePackSerializer.DefaultOptions.
    /// </summary>
    public class NetPackage
    {
        public ushort Id { get; }
        public ArraySegment<byte> Body { get; }

        public NetPackage(ushort id, ArraySegment<byte> body)
        {
            this.Id = id;
            this.Body = body;
        }

        public T GetMessage<T>()
        {
            return MessagePackSerializer.Deserialize<T>(this.Body, MessagePackSerializer.DefaultOptions);
        }

        public static ArraySegment<byte> Pack<T>(ref T message)
        {
            var writer = new ArrayBufferWriter<byte>();
            BinaryPrimitives.WriteUInt16LittleEndian(writer.GetSpan(2), Singleton<NetMessageManager>.Instance.GetId<T>());
            writer.Advance(2);
            MessagePackSerializer.Serialize(writer, message, MessagePackSerializer.DefaultOptions);
            return new ArraySegment<byte>(writer.WrittenSpan.ToArray());
        }

        /// <summary>
        /// The body refers to the buffer, not a copy.
        /// </summary>
        public static NetPackage Unpack(ArraySegment<byte> buffer)
        {
            return new NetPackage(BinaryPrimitives.ReadUInt16LittleEndian(buffer), buffer.Slice(2));
        }
    }
}
