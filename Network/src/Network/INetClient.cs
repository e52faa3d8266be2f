/*
 * Contract for a connecting client transport: callers set the three callbacks, call Connect with a
 * host and port, and get a bool back from Send.
 */
using System;
using System.Net;

namespace Network
{
    public interface INetClient
    {
        bool Connected { get; }
        IPEndPoint RemoteEndPoint { get; }
        IPEndPoint LocalEndPoint { get; }

        Action<INetClient> OnConnected { get; set; }
        Action<INetClient> OnDisconnected { get; set; }
        Action<INetClient, ArraySegment<byte>> OnReceive { get; set; }

        void Connect(string host, int port);
        void Disconnect();

        bool Send(ArraySegment<byte> buffer);
        bool Send(ref ArraySegment<byte> buffer);
    }
}
