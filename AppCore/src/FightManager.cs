/*
 * Turns fight-related server messages into client events and owns the single active
 * FightController. Start registers handlers for the start and return replies, the start and quit
 * notices and four settle messages. Stop unregisters them and tears down the controller. A start
 * notice replaces any existing controller with one built from the named map. A quit notice raises
 * its event before destroying the controller. Each settle message funnels into Settle, which
 * stores the local player's result on the controller before raising OnNotifyFightSettle.
 * StartFight and ReturnFight only send requests; their outcome arrives later through OnStartFight
 * and OnReturnFight.
 */
using AppCore.Controllers;
using Common;
using Models;
using Models.Msgs;
using Network;
using System;
using System.Collections.Generic;

namespace AppCore
{
    // 战斗管理器: 收到战斗开始通知时创建战斗控制器, 收到退出战斗通知时销毁
    public class FightManager : Singleton<FightManager>
    {
        // 当前战斗的控制器(不在战斗中为null)
        public IFightController Controller
        {
            get { return _controller; }
        }
        // 开始战斗应答事件(错误码, 地图名称)
        public Action<FightManager, int, string> OnStartFight { get; set; }
        // 返回战斗应答事件
        public Action<FightManager, int> OnReturnFight { get; set; }
        // 通知战斗开始事件(控制器已创建并启动)
        public Action<FightManager> OnNotifyStartFight { get; set; }
        // 通知退出战斗事件(控制器销毁之前)
        public Action<FightManager> OnBeforeNotifyQuitFight { get; set; }
        // 通知战斗结算事件(结算消息按模式为 Notify{Fun,Competition,Room,FastSpeed}ModeSettleMsg)
        public Action<FightManager, INotifyFightSettleMsg> OnNotifyFightSettle { get; set; }

        private FightController _controller;

        public void Start()
        {
            var manager = NetClientServiceManager.Instance;
            manager.RegisterHandler<StartFightRspMsg>(HandleStartFightRspMsg);
            manager.RegisterHandler<ReturnFightRspMsg>(HandleReturnFightRspMsg);
            manager.RegisterHandler<NotifyStartFightMsg>(HandleNotifyStartFightMsg);
            manager.RegisterHandler<NotifyQuitFightMsg>(HandleNotifyQuitFightMsg);
            manager.RegisterHandler<NotifyFunModeSettleMsg>(HandleNotifyFunModeSettleMsg);
            manager.RegisterHandler<NotifyCompetitionModeSettleMsg>(HandleNotifyCompetitionModeSettleMsg);
            manager.RegisterHandler<NotifyRoomModeSettleMsg>(HandleNotifyRoomModeSettleMsg);
            manager.RegisterHandler<NotifyFastSpeedModeSettleMsg>(HandleNotifyFastSpeedModeSettleMsg);
        }
        public void Stop()
        {
            var manager = NetClientServiceManager.Instance;
            manager.UnregisterHandler<StartFightRspMsg>();
            manager.UnregisterHandler<ReturnFightRspMsg>();
            manager.UnregisterHandler<NotifyStartFightMsg>();
            manager.UnregisterHandler<NotifyQuitFightMsg>();
            manager.UnregisterHandler<NotifyFunModeSettleMsg>();
            manager.UnregisterHandler<NotifyCompetitionModeSettleMsg>();
            manager.UnregisterHandler<NotifyRoomModeSettleMsg>();
            manager.UnregisterHandler<NotifyFastSpeedModeSettleMsg>();

            // Also drops any live controller, so a later Start begins with none.
            DestroyController();
        }

        // 开始战斗
        public int StartFight(string mapName)
        {
            var req = new StartFightReqMsg();
            req.MapName = mapName;

            // OK only means the request went out; the server's answer comes separately through
            // HandleStartFightRspMsg and OnStartFight.
            if(!NetClientServiceManager.Instance.Send(ref req))
                return ErrorCodes.NetworkError;
            else
                return ErrorCodes.OK;
        }
        // 返回正在进行的战斗(断线重连后)
        public int ReturnFight()
        {
            var req = new ReturnFightReqMsg();

            if(!NetClientServiceManager.Instance.Send(ref req))
                return ErrorCodes.NetworkError;
            else
                return ErrorCodes.OK;
        }

        private void DestroyController()
        {
            // Does nothing when no fight is active, so Stop and the quit handler can call it
            // unconditionally.
            if(_controller != null)
            {
                _controller.Stop();
                _controller = null;
            }
        }

        private void HandleStartFightRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<StartFightRspMsg>();
            // Listeners get the map name from the reply, not the one that was sent.
            OnStartFight?.Invoke(this, msg.ErrorCode, msg.MapName);
        }
        private void HandleReturnFightRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ReturnFightRspMsg>();
            OnReturnFight?.Invoke(this, msg.ErrorCode);
        }
        private void HandleNotifyStartFightMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyStartFightMsg>();
            // Stops any controller left from an earlier fight before building the new one, so at
            // most one runs.
            DestroyController();
            _controller = new FightController(Singleton<MapManager>.Instance.GetMapByName(msg.MapName));
            _controller.Start();
            OnNotifyStartFight?.Invoke(this);
        }
        private void HandleNotifyQuitFightMsg(INetClientService service, NetPackage package)
        {
            // Raised before destruction so listeners can still read Controller.
            OnBeforeNotifyQuitFight?.Invoke(this);
            DestroyController();
        }
        private void HandleNotifyFunModeSettleMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyFunModeSettleMsg>();
            // Every mode's message goes through the same Settle; only the result item type
            // differs.
            Settle(msg, msg.Results);
        }
        private void HandleNotifyCompetitionModeSettleMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyCompetitionModeSettleMsg>();
            Settle(msg, msg.Results);
        }
        private void HandleNotifyRoomModeSettleMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyRoomModeSettleMsg>();
            Settle(msg, msg.Results);
        }
        private void HandleNotifyFastSpeedModeSettleMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyFastSpeedModeSettleMsg>();
            Settle(msg, msg.Results);
        }
        // 从结算中取出自己的结果记入控制器
        private void Settle<T>(INotifyFightSettleMsg msg, List<T> results) where T : IFightSettleDetails
        {
            // With no active controller or no results, nothing is recorded, but the event still
            // fires.
            if(_controller != null && results != null)
            {
                foreach(var item in results)
                {
                    // Only the local player's entry is kept; if the list held it twice, the later
                    // one wins.
                    if(item.UserId != PlayerManager.MyUserId)
                        continue;
                    // Unerased cells are the valid maximum minus those the union erased: 120 valid
                    // and 90 erased give 30. Ranking shifts from 1-based to 0-based, so first
                    // place 1 becomes 0.
                    _controller.Result = new FightResult()
                    {
                        UserId = item.UserId,
                        Union = item.Union,
                        UnerasedCellsCount = item.ValidCellsMaxCount - item.UnionErasedCellsCount,
                        PersonalErasedCellsCount = item.PersonalErasedCellsCount,
                        UnionErasedCellsCount = item.UnionErasedCellsCount,
                        PersonalMaxComboxCount = item.MaxComboxCount,
                        Score = item.Score,
                        Ranking = item.Ranking - 1,     // 结算排名从1开始, FightResult从0开始(0为胜)
                    };
                }
            }
            // Raised after the result is stored, so handlers find it on Controller.
            OnNotifyFightSettle?.Invoke(this, msg);
        }
    }
}
