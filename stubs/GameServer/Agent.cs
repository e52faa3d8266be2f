// Stand-in for the game server: the agent WebSocket, one session per connection, handlers by message type.
using System;
using System.Collections.Generic;
using Common;
using Models;
using Network;

namespace GameServer
{
    public class Session
    {
        public IWebSocketConnection Connection;
        public Account Account;
        public string Token;
        public DateTime LoginTime;
        /// <summary>The client's system from its login; others' views of the player carry it (UIFriendItem teams up only alike devices).</summary>
        public BaseTypes.ClientOperatingSystem OperatingSystem;

        public Player Player => Account?.Player;

        public void Send<T>(T message) where T : struct
        {
            Connection.Send(NetPackage.Pack(ref message));
        }
    }

    public class Agent
    {
        private readonly Dictionary<ushort, (bool NeedLogin, Action<Session, NetPackage> Handle)> _handlers = new Dictionary<ushort, (bool, Action<Session, NetPackage>)>();

        public Action<Session> OnClosed { get; set; }

        public Agent(WebServer web)
        {
            web.OnAddWebSocketConnection += (sender, connection) =>
            {
                var session = new Session { Connection = connection };
                // 收包在接收线程；拷贝后投递到 MessageLooper，世界状态只在那里改。
                connection.OnReceiveBinary = (c, bytes) =>
                {
                    byte[] copy = bytes.ToArray();
                    Singleton<MessageLooper>.Instance.Post(() => Dispatch(session, copy));
                };
                connection.OnDisconnected = c => Singleton<MessageLooper>.Instance.Post(() => OnClosed?.Invoke(session));
            };
        }

        /// <summary>Handles requests of type T; those needing a login close a session that has none.</summary>
        public void On<T>(Action<Session, T> handler, bool needLogin = true) where T : struct
        {
            _handlers.Add(Singleton<NetMessageManager>.Instance.GetId<T>(), (needLogin, (s, p) => handler(s, p.GetMessage<T>())));
        }

        private void Dispatch(Session session, byte[] bytes)
        {
            var package = NetPackage.Unpack(bytes);
            if (!_handlers.TryGetValue(package.Id, out var handler))
            {
                Logger.Instance.LogWarning("agent: no handler for message {0}", package.Id);
            }
            else if (handler.NeedLogin && session.Account == null)
            {
                Logger.Instance.LogWarning("agent: message {0} before login, closing", package.Id);
                session.Connection.Disconnect();
            }
            else
            {
                handler.Handle(session, package);
            }
        }
    }
}
