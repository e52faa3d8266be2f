/*
 * Plays back a recorded fight from an IReplayPlayer: each tick delivers one record, and OnTick
 * applies it to the boards. A grid-layout record supplies the template. Entry records create one
 * grid per union and bind players to boards. Later records clear cells, replace grids or add lines
 * to the skill log. SetPlayer must be called before the view finishes opening; closing stops the
 * player and clears every board and dictionary.
 */
using AppCore;
using AppCore.Common;
using Common;
using Common.MVC;
using Models;
using Models.Msgs;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FightReplayView : UIBaseView
{
    public const string VIEW_NAME = "FightReplayView";

    [SerializeField]
    private Text playMultiple;
    [SerializeField]
    private CellCheckerboard myCheckerboard;
    [SerializeField]
    private OthersCellCheckerboard[] othersBoards;
    [SerializeField]
    private string skillFireRecordItemRes;
    [SerializeField]
    private ScrollRect skillFireRecordList;
    [SerializeField]
    private Toggle playStatusBtn;

    private IReplayPlayer player;

    /// <summary>
    /// Grids are keyed by union; boards and contexts are keyed by user id. Entry records fill them
    /// and CleanBoard empties them.
    /// </summary>
    public Dictionary<int, LineGrid> LineGrids { get; private set; }
    public Dictionary<int, CellCheckerboard> CellCheckerboards { get; private set; }
    public Dictionary<int, FightContext> FightContexts { get; private set; }

    protected override void DoInit()
    {
        base.DoInit();
        // Created once and kept across openings.
        if (CellCheckerboards == null)
        {
            CellCheckerboards = new Dictionary<int, CellCheckerboard>();
        }
        if (FightContexts == null)
        {
            FightContexts = new Dictionary<int, FightContext>();
        }
        if(LineGrids == null)
        {
            LineGrids = new Dictionary<int, LineGrid>();
        }
        // Other-player boards start uninitialised; only entry records set them up.
        foreach(var c in othersBoards)
        {
            c.Unint();
        }
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        player.OnPlayMultipleChanged += OnPlayMultipleChanged;
        player.OnTick += OnTick;
        this.playMultiple.text = string.Format("x{0}", player.PlayMultiple);
        // Turns the toggle on without calling OnPlayBtnClick, which is then called directly to
        // start playback.
        this.playStatusBtn.SetIsOnWithoutNotify(true);
        OnPlayBtnClick(true);
    }

    protected override void DoCloseStart()
    {
        player.Stop();
        CleanBoard();
        player.OnTick -= OnTick;
        player.OnPlayMultipleChanged -= OnPlayMultipleChanged;
        base.DoCloseStart();
    }

    public void SetPlayer(IReplayPlayer replayPlayer)
    {
        player = replayPlayer;
    }

    public void OnClickIncSpeed()
    {
        player.IncSpeed();
    }

    public void OnClickDecSpeed()
    {
        player.DecSpeed();
    }

    /// <summary>
    /// Template from the last InitLineGridLayout record. Each union's grid is cloned from it, so
    /// that record must come before the entry records.
    /// </summary>
    private LineGrid initedLineGrid;
    public void OnPlayBtnClick(bool isOn)
    {
        if (isOn)
        {
            // Playing from a stopped state starts the records over, so the previous run's boards
            // are cleared first. Resuming from a pause keeps them.
            if(player.Status == ReplayPlayerStatus.Stoped)
            {
                CleanBoard();
            }
            player.Play();
        }
        else
        {
            player.Pause();
        }
    }

    void OnPlayMultipleChanged(int playMultiple)
    {
        this.playMultiple.text = string.Format("x{0}", playMultiple);
    }

    /// <summary>
    /// Record types not listed here are ignored.
    /// </summary>
    void OnTick(ReplayRecord record)
    {
        switch (record.RecordType)
        {
            case ReplayRecordType.InitLineGridLayout:
                {
                    initedLineGrid = record.LineGrid;
                    break;
                }
            case ReplayRecordType.PlayerEnterGame:
                {
                    var mode = record.Mode;
                    // index walks othersBoards in record order, so there must be one other-board
                    // for each other player.
                    var index = 0;
                    foreach (var fc in record.FightContexts)
                    {
                        fc.ComboxCount = 0;
                        fc.MaxComboxCount = 0;
                        LineGrid lg;
                        // Players in the same union share one grid, so teammates' boards show the
                        // same cells.
                        if (!LineGrids.TryGetValue(fc.Union, out lg))
                        {
                            lg = initedLineGrid.DeepClone();
                            LineGrids.Add(fc.Union, lg);
                        }
                        // Dictionary.Add throws if a user id repeats, for example a second entry
                        // record with no CleanBoard in between.
                        FightContexts.Add(fc.UserId, fc);
                        if (fc.UserId == PlayerManager.MyUserId)
                        {
                            myCheckerboard.Init(mode, fc, lg, false);
                            CellCheckerboards.Add(fc.UserId, myCheckerboard);
                        }
                        else
                        {
                            var otherBoard = othersBoards[index++];
                            otherBoard.Init(mode, fc, lg, false);
                            otherBoard.OnClickOthersCheckerboardEvent += OnClickOthersCheckerboard;
                            CellCheckerboards.Add(fc.UserId, otherBoard);
                        }

                    }
                    break;
                }
            case ReplayRecordType.ConnectLineCell:
                {
                    var update = record.ConnectLineCellRecord;
                    FightContext fc;
                    if (FightContexts.TryGetValue(update.OperatorId, out fc))
                    {
                        fc.ComboxCount = update.Combo;
                        fc.MaxComboxCount = update.MaxCombo;
                    }
                    LineGrid lg;
                    if (LineGrids.TryGetValue(update.Union, out lg))
                    {
                        // Only the path's two end points are cleared, each removing one cell, so
                        // the count drops by 2.
                        LinePoint p0 = update.Path.First();
                        var cell0 = lg.GetCell(p0);
                        cell0.Clear();

                        LinePoint p1 = update.Path.Last();
                        var cell1 = lg.GetCell(p1);
                        cell1.Clear();

                        lg.ValidCellsCount -= 2;
                        // The pooled list is lent to listeners only during these calls. It is
                        // returned in finally even if a listener throws.
                        var list = ListPool<PointLineCell>.Instance.Rent();
                        try
                        {
                            list.Add(new PointLineCell() { Point = p0, Cell = cell0 });
                            list.Add(new PointLineCell() { Point = p1, Cell = cell1 });
                            lg.OnCellContentChanged?.Invoke(lg, true, list);
                            lg.OnConnectLineCell?.Invoke(update.OperatorId, lg ,update.Path);
                        }
                        finally
                        {
                            ListPool<PointLineCell>.Instance.Return(list);
                        }

                    }
                    break;
                }
            case ReplayRecordType.FireSkill:
                {
                    var update = record.FireSkillRecord;
                    FightContext attker;
                    FightContext target;
                    // Skipped when either user has no context yet.
                    if (FightContexts.TryGetValue(update.Attacker, out attker)
                        && FightContexts.TryGetValue(update.Target, out target))
                    {
                        string desc;
                        if(update.Attacker == update.Target)
                        {
                            desc = string.Format(Language.FireSkillOnSelf, attker.Nickname, update.SkillName);
                        }
                        else
                        {
                            desc = string.Format(Language.FireSkillOnOthers, attker.Nickname, target.Nickname, update.SkillName);
                        }
                        var go = AppCore.Common.GameObjectPool.Allocate(skillFireRecordItemRes);
                        go.transform.SetParent(skillFireRecordList.content);
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero;
                        go.GetComponent<Text>().text = desc;
                        // Rebuilding the layouts now lets the scroll to the bottom (normalized
                        // position 0) include the new line in the same frame.
                        LayoutRebuilder.ForceRebuildLayoutImmediate(go.GetComponent<RectTransform>());
                        LayoutRebuilder.ForceRebuildLayoutImmediate(this.skillFireRecordList.content);
                        skillFireRecordList.verticalNormalizedPosition = 0;
                    }
                    break;
                }
            case ReplayRecordType.FireSkillZhaDan:
                {
                    var update = record.FireSkillZhaDanRecord;
                    var targetUserid = update.TargetUserId;

                    FightContext targetFc;
                    LineGrid lg;
                    // Cells are cleared in the target's grid, then every board of the record's
                    // union is refreshed. Only the target's own board gets true.
                    if (FightContexts.TryGetValue(targetUserid, out targetFc)
                        && LineGrids.TryGetValue(targetFc.Union, out lg))
                    {
                        var startCell = lg.GetCell(update.StartPoint);
                        var endCell = lg.GetCell(update.EndPoint);
                        startCell.Clear();
                        endCell.Clear();
                        lg.ValidCellsCount -= 2;
                        targetFc.ComboxCount = update.Combo;
                        targetFc.MaxComboxCount = update.MaxCombo;
                    }
                    foreach (var item in CellCheckerboards.Values)
                    {
                        if (item.FightContext.Union == update.Union)
                        {
                            item.CellCtrller.SetCellNull(update.StartPoint);
                            item.CellCtrller.SetCellNull(update.EndPoint);
                            item.UpdateComboInfoAndTotalValidCellsCount(targetUserid == item.FightContext.UserId);
                        }
                    }
                    break;
                }
            case ReplayRecordType.FireSkillChongLie:
                {
                    var update = record.FireChongLieSkillRecord;
                    LineGrid lg;
                    if (LineGrids.TryGetValue(update.Union, out lg))
                    {
                        // Replaces the whole grid from the record. Unlike the two-cell notice for
                        // ConnectLineCell, listeners are notified with false and no cell list.
                        lg.Cells = update.NewLineGrid.DeepClone().Cells;
                        lg.ValidCellsCount = update.NewLineGrid.ValidCellsCount;
                        lg.OnCellContentChanged?.Invoke(lg, false, null);
                    }
                    break;
                }
            case ReplayRecordType.BattleOver:
                {
                    HintUtility.ShowHint(Language.BattleReplayCompelete);
                    // Turns the toggle off without running OnPlayBtnClick, so Pause is not called.
                    // The next press goes through OnPlayBtnClick to play again.
                    playStatusBtn.SetIsOnWithoutNotify(false);
                    playStatusBtn.targetGraphic.gameObject.SetActive(true);
                    break;
                }
        }
    }

    /// <summary>
    /// Returns the view to its state before any entry record: boards uninitialised and unhooked,
    /// dictionaries emptied, and log lines given back to the pool.
    /// </summary>
    private void CleanBoard()
    {
        myCheckerboard.Unint();
        foreach (var c in othersBoards)
        {
            c.OnClickOthersCheckerboardEvent -= OnClickOthersCheckerboard;
            c.Unint();
        }
        CellCheckerboards.Clear();
        FightContexts.Clear();
        LineGrids.Clear();
        while (this.skillFireRecordList.content.childCount > 0)
        {
            var child = this.skillFireRecordList.content.GetChild(0);
            // Detaching first lowers childCount on every pass, so the loop ends whatever Free does
            // with the object.
            child.transform.SetParent(null);
            AppCore.Common.GameObjectPool.Free(child.gameObject);
        }
    }

    void OnClickOthersCheckerboard(int userId)
    {

    }
}
