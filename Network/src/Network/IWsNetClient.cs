/*
 * Client WebSocket contract implemented by WsNetClient: Connect takes a ws or wss URL, the outcome
 * is reported through OnConnected or OnDisconnected, and whole messages arrive through the receive
 * callbacks.
 */
using System;

namespace Network
{
    public interface IWsNetClient
    {
        bool Connected { get; }

        Action<IWsNetClient> OnConnected { get; set; }
        Action<IWsNetClient> OnDisconnected { get; set; }
        Action<IWsNetClient, string> OnReceiveText { get; set; }
        Action<IWsNetClient, ArraySegment<byte>> OnReceiveBinary { get; set; }

        void Connect(string url);
        void Disconnect();

        bool Send(string message);
        bool Send(ref ArraySegment<byte> message);
    }
}
