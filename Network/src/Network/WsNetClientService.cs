/*
 * Adapts WsNetClient to the NetClientService base. The Do methods forward connect, disconnect and
 * byte sends to the client. The client's connect, disconnect and binary callbacks become
 * NotifyConnected, NotifyDisconnected and HandlePackage. Text messages have no subscriber and are
 * dropped.
 */
using System;

namespace Network
{
    public class WsNetClientService : NetClientService
    {
        private IWsNetClient _client = null;

        public override bool Connected => _client.Connected;

        public WsNetClientService()
        {
            _client = new WsNetClient();
            _client.OnConnected += ClientConnected;
            _client.OnDisconnected += ClientDisconnected;
            _client.OnReceiveBinary += ClientReceiveBinary;
        }
        /// <summary>
        /// Unsubscribes from the client and clears it. After that, the Do methods do nothing, and
        /// DoSend returns false.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (_client != null)
            {
                _client.OnConnected -= ClientConnected;
                _client.OnDisconnected -= ClientDisconnected;
                _client.OnReceiveBinary -= ClientReceiveBinary;
                _client = null;
            }
        }

        protected override void DoConnect(string url)
        {
            if (_client != null)
            {
                _client.Connect(url);
            }
        }
        protected override void DoDisconnect()
        {
            if (_client != null)
            {
                _client.Disconnect();
            }
        }
        protected override bool DoSend(ref ArraySegment<byte> buffer)
        {
            if (_client != null)
            {
                return _client.Send(ref buffer);
            }
            return false;
        }

        private void ClientConnected(IWsNetClient sender)
        {
            NotifyConnected();
        }
        private void ClientDisconnected(IWsNetClient sender)
        {
            NotifyDisconnected();
        }
        private void ClientReceiveBinary(IWsNetClient sender, ArraySegment<byte> message)
        {
            // Each whole binary message is passed on as one package. The segment is valid only
            // during this call, because WsNetClient returns it to the pool afterwards.
            HandlePackage(ref message);
        }
    }
}
