/*
 * Keeps the client-side state of one fight, built entirely from server messages. Start registers
 * the message handlers. Each RestoreSyncDataMsg then replaces all contexts, grids and skill
 * objects, picks out the local player's entries and raises OnReady. After that, state-change,
 * connect and skill notifications update that state in place. The request methods only send
 * messages and report send failures, and their results come back through the Rsp handlers as
 * events. Stop removes the sync registrations, destroys the skills and empties every collection,
 * so the same controller can be started again.
 */
using System;
using System.Linq;
using Common;
using AppCore.Utility;
using Models;
using Models.Msgs;
using Network;
using AppCore.PropsSkills;
using System.Collections.Generic;

namespace AppCore.Controllers
{
    /// <summary>
    /// Contexts and Skills are keyed by user id, while LineGrids is keyed by union, so players in
    /// one union share a grid. The My* properties point into these same collections.
    /// </summary>
    public class FightController : IFightController
    {
        #region Event
        /// <summary>
        /// 战斗服务器已经准备就绪 
        /// </summary>
        public event Action<IFightController> OnReady;

        /// <summary>
        /// 战斗状态改变时触发
        /// </summary>
        public event Action<IFightController, int, int> OnNotifyStateChanged;        

        /// <summary>
        /// 连接棋盘上的方块
        /// </summary>
        public event Action<IFightController, int> OnConnectLineCell;

        /// <summary>
        /// 战斗中热退
        /// </summary>
        public event Action<IFightController, int> OnQuit;

        /// <summary>
        /// 道具技能施放应答
        /// </summary>
        public event Action<IFightController, int, PropsSkill> OnFirePropsSkillRsp;

        /// <summary>
        /// 当自己的棋盘上没有任何可以连接的格子时
        /// </summary>
        public event Action<IFightController> OnNotifyNoAnyCellCanConnect;

        /// <summary>
        /// 当使用了道具技能攻击时
        /// </summary>
        public event Action<IFightController, PropsSkill, FightContext, FightContext> OnNotifyFireSkill;

        #endregion      

        #region Member       
        // 是否启动了战斗控制器
        private bool _started;

        /// <summary>
        /// 当前状态的预计结束时间（服务器的时间）
        /// </summary>
        private DateTime CurStateDeadline;

        #endregion

        #region Properties
        /// <summary>
        /// 地图
        /// </summary>
        public Map Map
        {
            get;
            private set;
        }

        /// <summary>
        /// 战斗状态
        /// </summary>
        public int StateId
        {
            get;
            private set;
        }

        /// <summary>
        /// 当前状态的剩余时间（服务器的时间）
        /// </summary>
        public long RemainingTime
        {
            get
            {
                // Gives the milliseconds until CurStateDeadline by the local clock. The value is
                // not clamped, so it turns negative once the deadline passes.
                return (long)(CurStateDeadline - DateTime.Now).TotalMilliseconds;
            }
            private set
            {
                // Converts the server's remaining milliseconds into a local deadline. For example,
                // setting 5000 reads about 3000 two seconds later.
                CurStateDeadline = DateTime.Now.AddMilliseconds(value);
            }
        }

        /// <summary>
        /// 战斗上下文
        /// </summary>
        public Dictionary<int, FightContext> Contexts
        {
            get;
            private set;
        }

        /// <summary>
        /// 棋盘网格（键为联盟阵营）
        /// </summary>
        public SortedList<int, LineGrid> LineGrids
        {
            get;
            private set;
        }

        /// <summary>
        /// 道具技能
        /// </summary>
        public SortedList<int, SortedList<ushort, PropsSkill>> Skills
        {
            get;
            private set;
        }

        /// <summary>
        /// 我的战斗上下文
        /// </summary>
        public FightContext MyContext
        {
            // This is set only when restore data contains PlayerManager.MyUserId. Otherwise it
            // keeps its previous value, which is null before the first restore.
            get;
            private set;
        }

        /// <summary>
        /// 我自己的棋盘网格
        /// </summary>
        public LineGrid MyLineGrid
        {
            get;
            private set;
        }

        /// <summary>
        /// 我自己的道具技能
        /// </summary>
        public SortedList<ushort, PropsSkill> MyPropsSkills
        {
            // This is null until a restore includes the local user. FireSkill and
            // HandleFireSkillRspMsg both dereference it.
            get;
            private set;
        }

        /// <summary>
        /// 战斗结果
        /// </summary>
        public FightResult Result
        {
            get;
            internal set;
        }

        /// <summary>
        /// 战斗结算时的奖励
        /// </summary>
        public List<DropResult> Awards
        {
            get;
            private set;
        }

        #endregion

        #region Public Method
        /// <summary>
        /// The collections are created once here and afterwards only cleared. The exception is
        /// LineGrids, which the restore handler replaces with the server's list.
        /// </summary>
        public FightController(Map map)
        {
            Map = map;
            Contexts = new Dictionary<int, FightContext>();
            LineGrids = new SortedList<int, LineGrid>();
            Skills = new SortedList<int, SortedList<ushort, PropsSkill>>();
            Awards = new List<DropResult>();
        }

        public void Start()
        {
            // The _started guard keeps repeated Start calls from registering the handlers a second
            // time.
            if (!_started)
            {
                _started = true;

                NetClientServiceManager.Instance.RegisterHandler<NotifyEnterFightMsg>(HandleNotifyEnterFightMsg);
                NetClientServiceManager.Instance.RegisterHandler<NotifyLeaveFightMsg>(HandleNotifyLeaveFightMsg);
                NetClientServiceManager.Instance.RegisterHandler<QuitFightRspMsg>(HandleQuitFightRspMsg);
                NetClientServiceManager.Instance.RegisterHandler<RestoreSyncDataMsg>(HandleRestoreSyncDataMsg);
                NetClientServiceManager.Instance.RegisterHandler<NotifyStateChangedMsg>(HandleNotifyStateChangedMsg);
                NetClientServiceManager.Instance.RegisterHandler<ConnectLineCellRspMsg>(HandleConnectLineCellRspMsg);
                NetClientServiceManager.Instance.RegisterHandler<NotifyConnectLineCellMsg>(HandleNotifyConnectLineCellMsg);
                NetClientServiceManager.Instance.RegisterHandler<FireSkillRspMsg>(HandleFireSkillRspMsg);
                NetClientServiceManager.Instance.RegisterHandler<NotifyFireSkillMsg>(HandleNotifyFireSkillMsg);
                NetClientServiceManager.Instance.RegisterHandler<NotifyFireChongLieSkillMsg>(HandleNotifyChongLieSkillFireMsg);
            }
        }

        public void Stop()
        {
            if (_started)
            {
                _started = false;                

                // The restore handler added each context and its skill statuses to
                // ClientSyncManager, so they are removed here before the collections are emptied.
                foreach (var context in Contexts.Values)
                {
                    ClientSyncManager.Instance.RemoveSyncObject(context);
                    var statusList = context.PropsSkillsStatus;
                    for (int i = 0; i < statusList.Count; i++)
                    {
                        ClientSyncManager.Instance.RemoveSyncObject(statusList[i]);
                    }
                }

                // Each skill object is destroyed and then its per-user list is cleared.
                // MyPropsSkills refers to one of these lists, so it ends up empty as well.
                foreach (var kp in Skills)
                {
                    foreach (var propsSkillKp in kp.Value)
                    {
                        propsSkillKp.Value.Destroy();
                    }
                    kp.Value.Clear();
                }

                // The grid events are unhooked so the cleared grids no longer call
                // OnLineGridVaildCellCuntChanged.
                foreach (var kp in LineGrids)
                {
                    kp.Value.OnValidCellsCountChanged -= OnLineGridVaildCellCuntChanged;
                }               

                Contexts.Clear();
                LineGrids.Clear();
                Skills.Clear();
                Awards.Clear();

                // These calls mirror Start in a different order, and each message type is removed
                // exactly once.
                NetClientServiceManager.Instance.UnregisterHandler<NotifyEnterFightMsg>();
                NetClientServiceManager.Instance.UnregisterHandler<NotifyLeaveFightMsg>();
                NetClientServiceManager.Instance.UnregisterHandler<RestoreSyncDataMsg>();
                NetClientServiceManager.Instance.UnregisterHandler<NotifyStateChangedMsg>();               
                NetClientServiceManager.Instance.UnregisterHandler<QuitFightRspMsg>();
                NetClientServiceManager.Instance.UnregisterHandler<ConnectLineCellRspMsg>();
                NetClientServiceManager.Instance.UnregisterHandler<NotifyConnectLineCellMsg>();                
                NetClientServiceManager.Instance.UnregisterHandler<FireSkillRspMsg>();
                NetClientServiceManager.Instance.UnregisterHandler<NotifyFireSkillMsg>();
                NetClientServiceManager.Instance.UnregisterHandler<NotifyFireChongLieSkillMsg>();
            }
        }

        /// <summary>
        /// 向服务器报告已经准备就绪
        /// </summary>
        /// <returns></returns>
        public int ReportReady()
        {
            // The ready report carries no data, so a default message is sent.
            ReportReadyMsg msg = default(ReportReadyMsg);
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        /// <summary>
        /// 战斗中热退
        /// </summary>
        /// <returns></returns>
        public int Quit()
        {
            // The result arrives in HandleQuitFightRspMsg and is raised as OnQuit.
            QuitFightReqMsg msg = default(QuitFightReqMsg);
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        /// <summary>
        /// 连接棋盘格
        /// </summary>
        /// <param name="startPoint">起点格子</param>
        /// <param name="endPoint">终点格子</param>
        /// <returns></returns>
        public int ConnectLineCell(LinePoint startPoint, LinePoint endPoint)
        {
            // Only the two endpoints are sent. The grid changes later, in
            // HandleNotifyConnectLineCellMsg, not here.
            ConnectLineCellReqMsg msg = new ConnectLineCellReqMsg()
            {
                StartPoint = startPoint,
                EndPoint = endPoint,
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        /// <summary>
        /// 施放道具技能
        /// </summary>
        /// <param name="skillEntityId"></param>
        /// <param name="targetUserId"></param>
        /// <returns></returns>
        public int FireSkill(ulong skillEntityId, int targetUserId)
        {
            // The skill is looked up among the local player's skills only. The id is narrowed to
            // ushort to match the list key.
            if (!MyPropsSkills.TryGetValue((ushort)skillEntityId, out var propSkill))
            {
                return ErrorCodes.PropsSkillNotExist;
            }

            var req = new FireSkillReqMsg()
            {
                SkillEntityId = (ushort)skillEntityId,
                TargetUserId = targetUserId,
            };
            // The checks run in order: skill, target user, then target grid, and the first missing
            // one decides the error code. The target's grid is found through the target's union,
            // not its user id.
            if (!Contexts.TryGetValue(targetUserId, out var targetContext))
            {
                return ErrorCodes.NotFoundTargetUser;
            }

            if (!LineGrids.TryGetValue(targetContext.Union, out var targetLineGrid))
            {
                return ErrorCodes.NotFoundTargetLineGrid;
            }

            // The skill receives the request by ref, so it can change its fields from the target
            // grid or reject the fire. A rejection code is returned unchanged and nothing is sent.
            int ret = propSkill.DoBeforeFire(ref req, targetLineGrid);
            if (ret != ErrorCodes.OK)
            {
                return ret;
            }
            if (!NetClientServiceManager.Instance.Send(ref req))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }
        #endregion

        #region Private Method
        /// <summary>
        /// 战斗开始应答
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleNotifyEnterFightMsg(INetClientService service, NetPackage package)
        {
        }

        /// <summary>
        /// 战斗结束应答
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleNotifyLeaveFightMsg(INetClientService service, NetPackage package)
        {

        }

        /// <summary>
        /// 战斗中热退应答
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleQuitFightRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<QuitFightRspMsg>();
            OnQuit?.Invoke(this, msg.ErrorCode);
        }

        /// <summary>
        /// 恢复战斗局部数据
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleRestoreSyncDataMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<RestoreSyncDataMsg>();
            // The new state and deadline are taken from the snapshot first.
            StateId = msg.Data.StateId;
            RemainingTime = msg.Data.RemainingTime;            

            // Tears down the previous snapshot the same way Stop does, except that the per-user
            // skill lists are not cleared but only dropped by Skills.Clear.
            foreach (var context in Contexts.Values)
            {
                ClientSyncManager.Instance.RemoveSyncObject(context);
                var statusList = context.PropsSkillsStatus;
                for (int i = 0; i < statusList.Count; i++)
                {
                    ClientSyncManager.Instance.RemoveSyncObject(statusList[i]);
                }
            }
            foreach (var kp in Skills)
            {
                foreach (var propsSkillKp in kp.Value)
                {
                    propsSkillKp.Value.Destroy();
                }
            }
            // Handlers come off the old grids before LineGrids is replaced, because the old grids
            // can no longer be reached after that.
            foreach (var kp in LineGrids)
            {
                kp.Value.OnValidCellsCountChanged -= OnLineGridVaildCellCuntChanged;
            }
            Contexts.Clear();
            Skills.Clear();

            // Contexts are keyed by user id, so a duplicate UserId in the snapshot makes
            // Dictionary.Add throw.
            foreach (var context in msg.Data.Contexts)
            {
                Contexts.Add(context.UserId, context);
            }
            // The grid list from the message becomes LineGrids directly.
            LineGrids = msg.Data.LineGrids;
                       
            foreach (var context in Contexts.Values)
            {
                ClientSyncManager.Instance.AddSyncObject(context);

                var statusList = context.PropsSkillsStatus;

                // Builds a skill object for every status from its DefineName and binds it to the
                // same status object that was registered with the sync manager.
                var propsSkillList = new SortedList<ushort, PropsSkill>(statusList.Count);
                for (int i = 0; i < statusList.Count; i++)
                {
                    var status = statusList[i];
                    ClientSyncManager.Instance.AddSyncObject(status);

                    var propSkill = PropsSkill.Create(status.DefineName, status.SkillEntityId);
                    propSkill.SkillStatus = status;
                    // SortedList.Add throws on a duplicate SkillEntityId within one user.
                    propsSkillList.Add(status.SkillEntityId, propSkill);
                }

                Skills.Add(context.UserId, propsSkillList);
                // MyPropsSkills is reassigned only when the local user is in the snapshot.
                if (context.UserId == PlayerManager.MyUserId)
                {
                    MyPropsSkills = propsSkillList;
                }
            }

            // MyLineGrid is found through the local player's union. It stays unchanged if the
            // local user or that union's grid is missing.
            if (Contexts.TryGetValue(PlayerManager.MyUserId, out var myContext))
            {
                MyContext = myContext;
                if (LineGrids.TryGetValue(MyContext.Union, out var myLineGrid))
                {
                    MyLineGrid = myLineGrid;
                }
            }

            // The grids are hooked after MyLineGrid is set, so the stalemate check compares
            // against the new grid.
            foreach (var kp in LineGrids)
            {
                kp.Value.OnValidCellsCountChanged += OnLineGridVaildCellCuntChanged;
            }

            // OnReady is raised on every restore, not only the first one.
            OnReady?.Invoke(this);
        }

        /// <summary>
        /// 战斗状态改变应答
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleNotifyStateChangedMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyStateChangedMsg>();
            // The old id is captured so listeners receive both the previous and the new state.
            int oldStateId = StateId;
            StateId = msg.StateId;
            RemainingTime = msg.RemainingTime;
            OnNotifyStateChanged?.Invoke(this, oldStateId, StateId);
        }

        /// <summary>
        /// 连接棋盘上的方块的应答
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleConnectLineCellRspMsg(INetClientService service, NetPackage package)
        {
            ConnectLineCellRspMsg msg = package.GetMessage<ConnectLineCellRspMsg>();
            OnConnectLineCell?.Invoke(this, msg.ErrorCode);
        }

        /// <summary>
        /// 通知有人连接棋盘上的方块
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleNotifyConnectLineCellMsg(INetClientService service, NetPackage package)
        {
            NotifyConnectLineCellMsg msg = package.GetMessage<NotifyConnectLineCellMsg>();
            // Notifications for a union that has no grid are ignored.
            if (LineGrids.TryGetValue(msg.Union, out LineGrid lineGrid))
            {
                // Only the first and last points of the path are cleared, and an empty path makes
                // First throw. ValidCellsCount drops by exactly 2 per connection, for example from
                // 40 to 38. The full path still goes to OnConnectLineCell.
                LinePoint startPoint = msg.Path.First();
                LineCell startCell = lineGrid.GetCell(startPoint);
                startCell.Clear();

                LinePoint endPoint = msg.Path.Last();
                LineCell endCell = lineGrid.GetCell(endPoint);
                endCell.Clear();
                lineGrid.ValidCellsCount -= 2;

                // The pooled list is returned in finally, so listeners must not keep a reference
                // to it after the events return.
                var plcs = ListPool<PointLineCell>.Instance.Rent();
                try
                {
                    plcs.Add(new PointLineCell() { Point = startPoint, Cell = startCell });
                    plcs.Add(new PointLineCell() { Point = endPoint, Cell = endCell });
                    lineGrid.OnCellContentChanged?.Invoke(lineGrid, true, plcs);

                    lineGrid.OnConnectLineCell?.Invoke(msg.OperatorId, lineGrid, msg.Path);
                }
                finally
                {
                    ListPool<PointLineCell>.Instance.Return(plcs);
                }
            }
        }

        /// <summary>
        /// 施放道具技能应答
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleFireSkillRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<FireSkillRspMsg>();
            // If the id is not among the local player's skills, propSkill stays null and the event
            // still fires with that null value.
            MyPropsSkills.TryGetValue(msg.SkillEntityId, out var propSkill);
            OnFirePropsSkillRsp?.Invoke(this, msg.ErrorCode, propSkill);
        }

        /// <summary>
        /// 其他玩家施放道具技能
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleNotifyFireSkillMsg(INetClientService service, NetPackage package)
        {
            NotifyFireSkillMsg msg = package.GetMessage<NotifyFireSkillMsg>();
            // The skill is looked up under the attacker's user id. OnFire applies its effect to
            // the grids and contexts before listeners are told.
            if (Skills.TryGetValue(msg.AttackerId, out var skillList))
            {
                if (skillList.TryGetValue(msg.SkillEntityId, out var propSkill))
                {
                    propSkill.OnFire(LineGrids, Contexts, msg.AttackerId, msg.TargetId, msg.StartPoint, msg.EndPoint);
                }

                // The event needs both the attacker and the target contexts. propSkill can still
                // be null here when the attacker's list has no skill with that id.
                if (Contexts.TryGetValue(msg.AttackerId, out var attkerContext) && Contexts.TryGetValue(msg.TargetId, out var targetContext))
                {
                    OnNotifyFireSkill?.Invoke(this, propSkill, attkerContext, targetContext);
                }
            }
        }

        /// <summary>
        /// 通知使用了重排道具技能
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleNotifyChongLieSkillFireMsg(INetClientService service, NetPackage package)
        {
            NotifyFireChongLieSkillMsg msg = package.GetMessage<NotifyFireChongLieSkillMsg>();
            if (LineGrids.TryGetValue(msg.Union, out LineGrid lineGrid))
            {
                // The reshuffled size, cells and valid count are copied into the existing LineGrid
                // object, so references such as MyLineGrid stay valid. Listeners receive false and
                // a null list instead of changed cells.
                lineGrid.RowCount = msg.NewGrid.RowCount;
                lineGrid.ColCount = msg.NewGrid.ColCount;
                lineGrid.Cells = msg.NewGrid.Cells;
                lineGrid.ValidCellsCount = msg.NewGrid.ValidCellsCount;
                lineGrid.OnCellContentChanged?.Invoke(lineGrid, false, null);
            }
        }

        /// <summary>
        /// 剩余可连接的方块数量改变的时候
        /// </summary>
        /// <param name="lineGrid">方格</param>
        private void OnLineGridVaildCellCuntChanged(LineGrid lineGrid)
        {
            // Only the local player's own grid is checked, and only while it still has valid
            // cells.
            if (object.ReferenceEquals(MyLineGrid, lineGrid) && lineGrid.ValidCellsCount > 0)
            {
                if (LineGrid.IsStalemate(lineGrid))
                {
                    // When no pair can be connected, the server is told using the player's union
                    // and local listeners are notified. The result of the send is not checked.
                    ReportStalemateReqMsg msg = new ReportStalemateReqMsg()
                    {
                        Union = MyContext.Union
                    };
                    NetClientServiceManager.Instance.Send(ref msg);

                    OnNotifyNoAnyCellCanConnect?.Invoke(this);
                }
            }
        }
        #endregion
    }
}
