using System;
using System.Collections.Generic;
using AppCore.Controllers.States;
using AppCore.PropsSkills;
using Models;

namespace AppCore.Controllers
{
    /// <summary>
    /// Reasons for an anti-addiction warning shown to the player.
    /// </summary>
    public enum AntiAddictionWarningReason
    {
        InUnderageCannotLoginTimeRanges, // 未成年用户不在允许时间范围内登录
        AheadTime,                       // 临近结束时间预警
        Expired,                         // 超过结束时间
        /// <summary>
        /// Count is not a reason; it marks how many reasons exist, so new reasons go above it.
        /// </summary>
        Count,
    }

    /// <summary>
    /// Contract for one battle: Start, then ReportReady once the board is set up, then
    /// ConnectLineCell and FireSkill during play, then Quit or Stop. Per-player data is keyed by an
    /// int id, and the My members give the local player's entries.
    /// </summary>
    public interface IFightController
    {
        /// <summary>
        /// 战场地图
        /// </summary>
        Map Map { get; }

        /// <summary>
        /// 当前对战的状态
        /// </summary>
        int StateId { get; }

        /// <summary>
        /// 剩余时间
        /// </summary>
        long RemainingTime { get; }

        /// <summary>
        /// 对战的上下文集合
        /// </summary>
        Dictionary<int, FightContext> Contexts { get; }

        /// <summary>
        /// 对战格子集合
        /// </summary>
        SortedList<int, LineGrid> LineGrids { get; }

        /// <summary>
        /// 对战的技能集合
        /// </summary>
        SortedList<int, SortedList<ushort, PropsSkill>> Skills { get; }

        /// <summary>
        /// 自己的上下文
        /// </summary>
        FightContext MyContext { get; }

        /// <summary>
        /// 自己的格子数据
        /// </summary>
        LineGrid MyLineGrid { get; }

        /// <summary>
        /// 自己的技能集合
        /// </summary>
        SortedList<ushort, PropsSkill> MyPropsSkills { get; }

        /// <summary>
        /// 对战结果
        /// </summary>
        FightResult Result { get; }

        /// <summary>
        /// 对战掉落
        /// </summary>
        List<DropResult> Awards { get; }

        /// <summary>
        /// 进入战斗初始化完成
        /// </summary>
        event Action<IFightController> OnReady;

        /// <summary>
        /// 退出战斗
        /// </summary>
        event Action<IFightController, int> OnQuit;

        /// <summary>
        /// 通知状态改变
        /// </summary>
        event Action<IFightController, int, int> OnNotifyStateChanged;

        /// <summary>
        /// 通知消除了某个方块
        /// </summary>
        event Action<IFightController, int> OnConnectLineCell;

        /// <summary>
        /// 使用了技能
        /// </summary>
        event Action<IFightController, int, PropsSkill> OnFirePropsSkillRsp;

        /// <summary>
        /// 通知整个棋盘没任何方块可以消除了
        /// </summary>
        event Action<IFightController> OnNotifyNoAnyCellCanConnect;

        /// <summary>
        /// 通知技能的结果
        /// </summary>
        event Action<IFightController, PropsSkill, FightContext, FightContext> OnNotifyFireSkill;

        /// <summary>
        /// 开始战斗
        /// </summary>
        void Start();

        /// <summary>
        /// 关闭战斗
        /// </summary>
        void Stop();

        /// <summary>
        /// 报告战场已准备就绪
        /// </summary>
        int ReportReady();

        /// <summary>
        /// 退出战斗
        /// </summary>
        int Quit();

        /// <summary>
        /// 消除方块
        /// </summary>
        int ConnectLineCell(LinePoint startPoint, LinePoint endPoint);

        /// <summary>
        /// 使用道具技能
        /// </summary>
        int FireSkill(ulong skillEntityId, int targetUserId);
    }
}
