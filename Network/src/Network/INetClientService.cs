/*
 * Contract for a disposable client service that connects by URL, delivers received data as
 * NetPackage values, and sends struct messages or raw byte segments.
 */
using System;

namespace Network
{
    public interface INetClientService : IDisposable
    {
        bool Connected { get; }

        Action<INetClientService> OnConnected { get; set; }
        Action<INetClientService> OnDisconnected { get; set; }
        Action<INetClientService, NetPackage> OnHandlePackage { get; set; }

        void Connect(string url);
        void Disconnect();

        bool Send<T>(T message) where T : struct;
        bool Send<T>(ref T message) where T : struct;
        bool Send(ArraySegment<byte> package);
        bool Send(ref ArraySegment<byte> package);
    }
}
