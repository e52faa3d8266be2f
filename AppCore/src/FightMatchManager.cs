/*
 * Sends matchmaking requests and turns the server's matchmaking replies and notices into events.
 * Start registers seven handlers, and Stop unregisters them and clears Round. Request methods
 * return only whether the send succeeded, and the reply handlers pass on the server's error code.
 * The notice handlers track the current round from the start and round-changed notices and signal
 * stop and success. A stop notice leaves Round as it was, so the last round stays readable after
 * matching ends.
 */
using Common;
using Models;
using Models.Msgs;
using Network;
using System;

namespace AppCore
{
    // 战斗匹配管理器
    public class FightMatchManager : Singleton<FightMatchManager>
    {
        // 最近一次匹配的轮次(匹配结束后保留, 供匹配界面关闭前读取)
        public FightMatchRound Round { get; private set; }
        // 开始匹配应答事件
        public Action<FightMatchManager, int> OnStartMatch { get; set; }
        // 开始快速匹配应答事件
        public Action<FightMatchManager, int> OnStartQuickMatch { get; set; }
        // 停止匹配应答事件
        public Action<FightMatchManager, int> OnStopMatch { get; set; }
        // 通知匹配开始事件
        public Action<FightMatchManager> OnNotifyStartMatch { get; set; }
        // 通知匹配停止事件
        public Action<FightMatchManager> OnNotifyStopMatch { get; set; }
        // 通知匹配轮次变更事件
        public Action<FightMatchManager> OnNotifyRoundChanged { get; set; }
        // 通知匹配成功事件(随后会收到战斗开始通知)
        public Action<FightMatchManager> OnNotifyMatchSuccess { get; set; }

        public void Start()
        {
            var manager = NetClientServiceManager.Instance;
            manager.RegisterHandler<StartFightMatchRspMsg>(HandleStartFightMatchRspMsg);
            manager.RegisterHandler<StartFightQuickMatchRspMsg>(HandleStartFightQuickMatchRspMsg);
            manager.RegisterHandler<StopFightMatchRspMsg>(HandleStopFightMatchRspMsg);
            manager.RegisterHandler<NotifyStartFightMatchMsg>(HandleNotifyStartFightMatchMsg);
            manager.RegisterHandler<NotifyStopFightMatchMsg>(HandleNotifyStopFightMatchMsg);
            manager.RegisterHandler<NotifyFightMatchRoundChangedMsg>(HandleNotifyFightMatchRoundChangedMsg);
            manager.RegisterHandler<NotifyFightMatchSuccessMsg>(HandleNotifyFightMatchSuccessMsg);
        }
        public void Stop()
        {
            var manager = NetClientServiceManager.Instance;
            manager.UnregisterHandler<StartFightMatchRspMsg>();
            manager.UnregisterHandler<StartFightQuickMatchRspMsg>();
            manager.UnregisterHandler<StopFightMatchRspMsg>();
            manager.UnregisterHandler<NotifyStartFightMatchMsg>();
            manager.UnregisterHandler<NotifyStopFightMatchMsg>();
            manager.UnregisterHandler<NotifyFightMatchRoundChangedMsg>();
            manager.UnregisterHandler<NotifyFightMatchSuccessMsg>();

            // Stop is the only place Round is cleared; between matches it is just overwritten by
            // the next start or round notice.
            Round = null;
        }

        // 当前房间开始匹配
        public int StartMatch()
        {
            var req = new StartFightMatchReqMsg();
            return Send(ref req);
        }
        // 单人快速匹配
        public int StartQuickMatch(string mapName)
        {
            // Quick match names its map, while StartMatch sends an empty request for the current
            // room.
            var req = new StartFightQuickMatchReqMsg();
            req.MapName = mapName;
            return Send(ref req);
        }
        // 停止匹配
        public int StopMatch()
        {
            var req = new StopFightMatchReqMsg();
            return Send(ref req);
        }

        /// <summary>
        /// Shared send helper: NetworkError when the message could not be sent, OK otherwise. OK
        /// does not mean the server accepted the request.
        /// </summary>
        private static int Send<TMsg>(ref TMsg req) where TMsg : struct
        {
            if(!NetClientServiceManager.Instance.Send(ref req))
                return ErrorCodes.NetworkError;
            else
                return ErrorCodes.OK;
        }

        private void HandleStartFightMatchRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<StartFightMatchRspMsg>();
            // Passes on the server's error code; Round changes only through the notices.
            OnStartMatch?.Invoke(this, msg.ErrorCode);
        }
        private void HandleStartFightQuickMatchRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<StartFightQuickMatchRspMsg>();
            OnStartQuickMatch?.Invoke(this, msg.ErrorCode);
        }
        private void HandleStopFightMatchRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<StopFightMatchRspMsg>();
            OnStopMatch?.Invoke(this, msg.ErrorCode);
        }
        private void HandleNotifyStartFightMatchMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyStartFightMatchMsg>();
            // Round is set before the event so listeners see the new round.
            Round = msg.Round;
            OnNotifyStartMatch?.Invoke(this);
        }
        private void HandleNotifyStopFightMatchMsg(INetClientService service, NetPackage package)
        {
            // Round is left untouched here, so it still holds the last round once matching stops.
            OnNotifyStopMatch?.Invoke(this);
        }
        private void HandleNotifyFightMatchRoundChangedMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyFightMatchRoundChangedMsg>();
            Round = msg.Round;
            OnNotifyRoundChanged?.Invoke(this);
        }
        private void HandleNotifyFightMatchSuccessMsg(INetClientService service, NetPackage package)
        {
            // No state changes here; Round keeps the last round.
            OnNotifyMatchSuccess?.Invoke(this);
        }
    }
}
