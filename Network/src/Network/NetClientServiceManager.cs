/*
 * Singleton front for one WsNetClientService. Start creates the service and wires its events, Stop
 * disconnects and disposes it, and Connect, Disconnect and Send do nothing or return false when no
 * service exists. Network callbacks are posted to the MessageLooper, so OnConnected,
 * OnDisconnected and the message handlers all run there. Handlers are keyed by message type, and
 * incoming ids are turned into types through NetMessageManager, so a message type has to be
 * registered there before it can be dispatched.
 */
using Common;
using System;
using System.Collections.Generic;

namespace Network
{
    /// <summary>
    /// Owns the client's WebSocket service. Received packages are copied and, like the connection
    /// events, dispatched on the MessageLooper, where each goes to the handler registered for its
    /// message type.
    /// </summary>
    public class NetClientServiceManager : Singleton<NetClientServiceManager>
    {
        /// <summary>
        /// Holds one handler per message type; registering the same type again replaces the
        /// previous handler.
        /// </summary>
        private readonly Dictionary<Type, Action<INetClientService, NetPackage>> _handlers = new Dictionary<Type, Action<INetClientService, NetPackage>>();
        private INetClientService _service;

        public Action<NetClientServiceManager> OnConnected { get; set; }
        public Action<NetClientServiceManager> OnDisconnected { get; set; }

        public bool Connected => _service != null && _service.Connected;

        public void Start()
        {
            if (_service == null)
            {
                // Built only once; calling Start again while a service exists does nothing.
                _service = new WsNetClientService();
                _service.OnConnected += this.ServiceConnected;
                _service.OnDisconnected += this.ServiceDisconnected;
                _service.OnHandlePackage += this.ServiceHandlePackage;
            }
        }

        public void Stop()
        {
            if (_service != null)
            {
                // After disposal the field is cleared, so a later Start builds a new service.
                _service.Disconnect();
                _service.Dispose();
                _service = null;
            }
        }

        public void Connect(string url)
        {
            _service?.Connect(url);
        }

        public void Disconnect()
        {
            _service?.Disconnect();
        }

        public void RegisterHandler<TMsg>(Action<INetClientService, NetPackage> handler)
        {
            _handlers[typeof(TMsg)] = handler;
        }

        public void UnregisterHandler<TMsg>()
        {
            _handlers.Remove(typeof(TMsg));
        }

        public bool Send<TMsg>(ref TMsg msg) where TMsg : struct
        {
            return _service != null && _service.Send(ref msg);
        }

        private void ServiceConnected(INetClientService service)
        {
            Singleton<MessageLooper>.Instance.Post(() => this.OnConnected?.Invoke(this));
        }

        private void ServiceDisconnected(INetClientService service)
        {
            Singleton<MessageLooper>.Instance.Post(() => this.OnDisconnected?.Invoke(this));
        }

        private void ServiceHandlePackage(INetClientService service, NetPackage package)
        {
            // The incoming package points into the receive buffer, which is valid only during this
            // call, so the body is copied before the post.
            var copy = new NetPackage(package.Id, new ArraySegment<byte>(package.Body.ToArray()));

            Singleton<MessageLooper>.Instance.Post(() =>
            {
                // 没有处理者的消息直接丢弃
                var type = Singleton<NetMessageManager>.Instance.GetType(copy.Id);

                // The lookup runs on the looper when the message is handled, so a handler
                // registered or removed after arrival but before dispatch still takes effect.
                if (type != null && _handlers.TryGetValue(type, out var handler))
                {
                    handler(service, copy);
                }
            });
        }
    }
}
