/*
 * Drives the fight screen from an IFightController. Opening subscribes to the fight manager and
 * binds its controller, whose OnReady builds the boards, skill effects and props panel; closing
 * unbinds and cleans them up. Bind runs again whenever a new fight starts, and both Bind and
 * OnReady clean first, so no board or handler survives from the last fight. Props clicks go to the
 * controller with a target picked by clicking another player's board, and settlement or a quit
 * closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppCore;
using AppCore.Controllers;
using Models;
using Models.Msgs;
using SkillEffects;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗界面：每个玩家一个棋盘（自己的可操作），道具面板，准备倒计时，剩余时间；
/// 收到结算后打开结果界面并关闭自己
/// </summary>
public class LineFightView : UIBaseView
{
    public const string VIEW_NAME = "LineFightView";

    [SerializeField]
    private MyCellCheckerboard myCheckerboard;
    [SerializeField]
    private OthersCellCheckerboard[] othersBoards;
    [SerializeField]
    private PropsOperationPnl propsOperationPnl;
    [SerializeField]
    private FightingCountdown fightingCountdown;
    [SerializeField]
    private Text remainTime;

    /// <summary>
    /// Null while no fight is bound; Update and OnClickQuit check for this before using it.
    /// </summary>
    private IFightController controller;
    private readonly List<BaseSkillEffect> skillEffects = new List<BaseSkillEffect>();
    // 道具的目标玩家（点击其他人的棋盘选择，默认第一个对手）
    private int targetUserId;
    /// <summary>
    /// The last whole second written to remainTime. CleanBoard sets it to -1, so the first Update
    /// after a clean always writes the text.
    /// </summary>
    private int shownSeconds;

    /// <summary>
    /// Boards by user id for the members shown; OnReady rebuilds it and CleanBoard empties it.
    /// </summary>
    public Dictionary<int, CellCheckerboard> CellCheckerboards { get; } = new Dictionary<int, CellCheckerboard>();

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        var manager = FightManager.Instance;
        manager.OnNotifyStartFight += OnNotifyStartFight;
        manager.OnNotifyFightSettle += OnNotifyFightSettle;
        manager.OnBeforeNotifyQuitFight += OnBeforeNotifyQuitFight;
        propsOperationPnl.OnPropsClickEvent += OnPropsClick;
        // Bind comes after the OnNotifyStartFight subscription, so a controller created later is
        // still bound through that event.
        Bind(manager.Controller);
    }

    protected override void DoCloseStart()
    {
        var manager = FightManager.Instance;
        manager.OnNotifyStartFight -= OnNotifyStartFight;
        manager.OnNotifyFightSettle -= OnNotifyFightSettle;
        manager.OnBeforeNotifyQuitFight -= OnBeforeNotifyQuitFight;
        propsOperationPnl.OnPropsClickEvent -= OnPropsClick;
        Unbind();
        base.DoCloseStart();
    }

    // 点击自己棋盘上的一个方块
    public void OnClickCell(int row, int col)
    {
        myCheckerboard.CellCtrller.SelectCell(row, col);
    }

    // 战斗中退出
    public void OnClickQuit()
    {
        if (controller != null)
        {
            HintUtility.ShowHintAtErrorCode(controller.Quit());
        }
    }

    void Update()
    {
        if (controller == null || controller.StateId != FightStateId.BattlingState)
        {
            return;
        }
        // RemainingTime is in milliseconds. For example, 125500 ms gives 125 s, which shows as
        // 2:05.
        var seconds = (int)Math.Max(0, controller.RemainingTime / 1000);
        if (seconds != shownSeconds)
        {
            shownSeconds = seconds;
            remainTime.text = string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
        }
    }

    private void Bind(IFightController fightController)
    {
        // Clears the boards and detaches any previous controller first, so a rebind never leaves
        // handlers subscribed twice.
        Unbind();
        controller = fightController;
        if (controller == null)
        {
            return;
        }
        controller.OnReady += OnReady;
        controller.OnNotifyStateChanged += OnNotifyStateChanged;
        controller.OnFirePropsSkillRsp += OnFirePropsSkillRsp;
        controller.OnQuit += OnQuit;
        // 重返战斗时数据可能已经就绪
        if (controller.MyContext != null)
        {
            OnReady(controller);
        }
    }

    private void Unbind()
    {
        CleanBoard();
        if (controller != null)
        {
            controller.OnReady -= OnReady;
            controller.OnNotifyStateChanged -= OnNotifyStateChanged;
            controller.OnFirePropsSkillRsp -= OnFirePropsSkillRsp;
            controller.OnQuit -= OnQuit;
            controller = null;
        }
    }

    private void OnReady(IFightController fightController)
    {
        CleanBoard();
        var mode = fightController.Map.GameMode;
        var index = 0;
        // Boards are assigned in context order: the own member gets myCheckerboard and other
        // members take othersBoards in turn. A member whose union has no grid is skipped, as is
        // any member beyond the last board.
        foreach (var context in fightController.Contexts.Values)
        {
            LineGrid lineGrid;
            if (!fightController.LineGrids.TryGetValue(context.Union, out lineGrid))
            {
                continue;
            }
            CellCheckerboard board;
            if (context.UserId == PlayerManager.MyUserId)
            {
                board = myCheckerboard;
            }
            else if (index < othersBoards.Length)
            {
                var other = othersBoards[index++];
                other.OnClickOthersCheckerboardEvent += OnClickOthersCheckerboard;
                // The first other member shown becomes the default props target.
                if (targetUserId == 0)
                {
                    targetUserId = context.UserId;
                }
                board = other;
            }
            else
            {
                continue;
            }
            Misc.SetActive(board.gameObject, true);
            board.Init(mode, context, lineGrid, board == myCheckerboard);
            // Dictionary.Add throws on a duplicate key, so each user id must appear in only one
            // context.
            CellCheckerboards.Add(context.UserId, board);
        }

        foreach (var skills in fightController.Skills.Values)
        {
            foreach (var skill in skills.Values)
            {
                var effect = SkillsEffectFactory.CreateSkillEffect(skill);
                effect.Init(this);
                skillEffects.Add(effect);
            }
        }
        propsOperationPnl.Init(fightController.Map.IsPropsMode, fightController.MyPropsSkills.Values.ToArray());

        // A bind during the ready phase starts the countdown with the time left;
        // OnNotifyStateChanged does the same when the state later changes to ready.
        if (fightController.StateId == FightStateId.ReadyBattleState)
        {
            fightingCountdown.StartCount(fightController.RemainingTime);
        }
        // Ready is reported only after every board, effect and panel has been set up.
        HintUtility.ShowHintAtErrorCode(fightController.ReportReady());
    }

    private void CleanBoard()
    {
        foreach (var effect in skillEffects)
        {
            effect.UnInit();
        }
        skillEffects.Clear();
        propsOperationPnl.Unint();
        myCheckerboard.Unint();
        foreach (var board in othersBoards)
        {
            board.OnClickOthersCheckerboardEvent -= OnClickOthersCheckerboard;
            board.Unint();
            Misc.SetActive(board.gameObject, false);
        }
        CellCheckerboards.Clear();
        fightingCountdown.Stop();
        targetUserId = 0;
        shownSeconds = -1;
        remainTime.text = string.Empty;
    }

    private void OnNotifyStateChanged(IFightController fightController, int oldStateId, int newStateId)
    {
        if (newStateId == FightStateId.ReadyBattleState)
        {
            fightingCountdown.StartCount(fightController.RemainingTime);
        }
    }

    private void OnPropsClick(PropsItem propsItem)
    {
        var skill = propsItem.Skill;
        // Self-target skills aim at the own user id. Other skills use the clicked or default
        // target, which is 0 when no other board is shown.
        var target = skill.Define.Target == PropsSkillCategory.Self ? PlayerManager.MyUserId : targetUserId;
        HintUtility.ShowHintAtErrorCode(controller.FireSkill(skill.Id, target));
    }

    private void OnFirePropsSkillRsp(IFightController fightController, int error, AppCore.PropsSkills.PropsSkill skill)
    {
        HintUtility.ShowHintAtErrorCode(error);
        // With a null skill, only the error hint is shown.
        if (skill != null)
        {
            propsOperationPnl.OnFireRsp(error, skill);
        }
    }

    private void OnClickOthersCheckerboard(int userId)
    {
        targetUserId = userId;
    }

    private void OnQuit(IFightController fightController, int code)
    {
        HintUtility.ShowHintAtErrorCode(code);
    }

    // 新的战斗（或重返战斗时控制器晚于界面创建）
    private void OnNotifyStartFight(FightManager manager)
    {
        Bind(manager.Controller);
    }

    private void OnNotifyFightSettle(FightManager manager, INotifyFightSettleMsg msg)
    {
        if (controller == null)
        {
            return;
        }
        // The result view gets the controller before Close runs, because Close unbinds and sets
        // controller to null.
        var viewName = controller.Map.IsTeamMode ? TeamModeFightResultView.VIEW_NAME : SoloModeFightResultView.VIEW_NAME;
        var view = (BaseFightResultView)UIViewManager.ShowView(viewName);
        view.SetSettleData(controller, msg);
        Close();
    }

    private void OnBeforeNotifyQuitFight(FightManager manager)
    {
        Close();
        // 中途退出房间的战斗：回到房间界面(正常结束时由结果界面处理)
        if (RoomManager.Instance.Room != null)
        {
            UIViewManager.ShowView(UIRoomView.VIEW_NAME);
        }
    }
}
