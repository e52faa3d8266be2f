/*
 * Measures network round-trip time by sending a timestamped ping every three seconds while logged
 * in. Start builds the timer and hooks login, disconnect and the ping response; a successful login
 * activates the timer and pings at once, and a disconnect deactivates it. Each response carries
 * the sent timestamp back, from which Time is derived and OnTimeChanged raised.
 */
using System;
using AppCore.Controllers;
using Common;
using Models.Msgs;
using Network;

namespace AppCore
{
    public class NetPinger : Singleton<NetPinger>
    {
        private ITimer _pingTimer;

        private const int PingInterval = 3000; // 间隔3秒发送ping

        public long Time { get; private set; } = 0; // ping时间（毫秒）

        public Action<NetPinger> OnTimeChanged { get; set; }

        #region 启动、停止
        public void Start()
        {
            // The timer is only created here; it stays idle until a successful login sets it
            // active.
            _pingTimer = TimerFactory.Instance.Create(TimerType.System, "NetPinger.PingTimer", false);
            _pingTimer.Interval = PingInterval;
            _pingTimer.OnTick += TimerTick;

            //注册AuthLogin，登录成功后开始ping
            AuthController.Instance.OnLogin += AuthLogin;

            //断线后停止
            NetClientServiceManager.Instance.OnDisconnected += Disconnected;

            NetClientServiceManager.Instance.RegisterHandler<PingRspMsg>(HandlePingRspMsg);
        }

        public void Stop()
        {
            // Handlers are unhooked before the timer is destroyed and nulled, so AuthLogin and
            // Disconnected cannot run afterwards against a null timer.
            NetClientServiceManager.Instance.UnregisterHandler<PingRspMsg>();

            AuthController.Instance.OnLogin -= AuthLogin;
            NetClientServiceManager.Instance.OnDisconnected -= Disconnected;

            if (_pingTimer != null)
            {
                _pingTimer.OnTick -= TimerTick;
                _pingTimer.Destroy();
                _pingTimer = null;
            }
        }
        #endregion

        private void Ping()
        {
            PingReqMsg message = new PingReqMsg();
            // The send time travels in the request so the response can be matched to it without
            // keeping local state.
            message.Timestamp = UnixTimestamp.NowInMilliseconds;
            NetClientServiceManager.Instance.Send(ref message);
        }

        private void TimerTick(ITimer sender)
        {
            Ping();
        }

        #region 响应开始ping和结束ping
        private void AuthLogin(AuthController sender, int errorCode)
        {
            if (errorCode == ErrorCodes.OK)
            {
                _pingTimer.Active = true; //开启ping定时器
                Ping(); //立刻ping一次
            }
        }

        private void Disconnected(NetClientServiceManager sender)
        {
            _pingTimer.Active = false;
        }
        #endregion

        #region 处理服务器返回的ping
        private void HandlePingRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<PingRspMsg>();
            // Round trip is the current time minus the echoed send time: sent at 1000 ms and
            // answered at 1045 ms gives 45. A result below zero is clamped to 0.
            Time = UnixTimestamp.NowInMilliseconds - message.Timestamp;
            if (Time < 0)
            {
                Time = 0;
            }
            OnTimeChanged?.Invoke(this);
        }
        #endregion
    }
}
