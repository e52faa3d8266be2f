/*
 * One accepted peer connection as a server sees it: receive and disconnect callbacks, a Connected
 * flag, and byte-segment sends.
 */
using System;
using System.Net;

namespace Network
{
	public interface INetConnection
    {
        IPEndPoint RemoteEndPoint { get; }
        IPEndPoint LocalEndPoint { get; }

        Action<INetConnection, ArraySegment<byte>> OnReceive { get; set; }
        Action<INetConnection> OnDisconnected { get; set; }

        bool Connected { get; }

        void Disconnect();

        bool Send(ArraySegment<byte> buffer);
        bool Send(ref ArraySegment<byte> buffer);
    }
}
