/*
 * One accepted WebSocket peer, implemented by WebServer's WebSocketConnection: whole text and
 * binary messages arrive through the callbacks, sends are queued, and RemoteRealIp prefers the
 * first X-Forwarded-For value.
 */
using System;
using System.Net;

namespace Network
{
    public interface IWebSocketConnection
    {
        string RemoteRealIp { get; }
        IPEndPoint RemoteEndPoint { get; }
        IPEndPoint LocalEndPoint { get; }

        Action<IWebSocketConnection, string> OnReceiveText { get; set; }
        Action<IWebSocketConnection, ArraySegment<byte>> OnReceiveBinary { get; set; }
        Action<IWebSocketConnection> OnDisconnected { get; set; }

        bool Connected { get; }

        void Disconnect();

        bool Send(string message);
        bool Send(ArraySegment<byte> message);
        bool Send(ref ArraySegment<byte> message);
    }
}
