/*
 * Builds the team-match results screen. TeamModeFightResultView takes a settle message, picks the
 * handler for the map's game mode and sorts players by personal cleared cells. It then adds one
 * TeamModeFightRecordItem row per player under either the winners' container or the losers'
 * container. While adding rows it gathers each side's union clear count, plus that side's best
 * combo in fun and room mode, and shows those totals for both sides. Each row fills shared fields
 * first and then a mode-specific score or division. Opening plays a delayed win/lose hint from
 * IsWinner, and closing hands the rows in both containers back to the pool.
 */
using AppCore;
using AppCore.Common;
using AppCore.Controllers;
using Common;
using Models;
using Models.Msgs;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 组队组
/// </summary>
public class TeamModeFightRecordItem : FightRecordBaseItem {
    /// <summary>
    /// One player's row in a team results list; the result view passes this resource path to
    /// AddItem to create it.
    /// </summary>
    public const string RES_PATH = "Views/Items/TeamModeFightRecordItem";

    /// <summary>
    /// Enabled only on the local player's row.
    /// </summary>
    [SerializeField]
    private Image myResultBgp;
    [SerializeField]
    private HeadIcon headIcon;
    [SerializeField]
    private PlayerSexIcon playeSex;
    [SerializeField]
    private Text nickname;
    [SerializeField]
    private Text clear;
    [SerializeField]
    private Text score;
    [SerializeField]
    private Image division;
    [SerializeField]
    private Text divisionLabel;

    /// <summary>
    /// Shared filling for every mode. It hides score and division so a reused row shows neither
    /// until the mode overload enables its own, and it records UserId and FightRecordId on the base
    /// item. It copies name, sex and head icon from the controller context for this UserId, which
    /// must exist in Contexts.
    /// </summary>
    void SetSettleBaseData(IFightController fightController, long fightRecordId, in IFightSettleDetails result) {
        Init();

        score.enabled = false;
        division.enabled = false;
        divisionLabel.enabled = false;

        UserId = result.UserId;
        FightRecordId = fightRecordId;

        bool isMe = UserId == PlayerManager.MyUserId;

        // A player cannot add or report themselves, so both buttons hide on their own row.
        addFriendBtn.gameObject.SetActive(!isMe);
        reportCheaterBtn.gameObject.SetActive(!isMe);
        myResultBgp.enabled = isMe;

        var c = fightController.Contexts[result.UserId];
        nickname.text = c.Nickname;
        playeSex.Sex = c.Sex;
        headIcon.Refresh(c.HeadIcon);

        // Shows personal cleared cells over the valid total, e.g. "18/40"; team rows have no combo
        // column.
        clear.text = $"{result.PersonalErasedCellsCount}/{result.ValidCellsMaxCount}";
    }

    /// <summary>
    /// Competition shows the division from experience plus this fight's score; 300 plus 25 looks up
    /// 325.
    /// </summary>
    public void SetSettleData(IFightController fightController, long fightRecordId, CompetitionModeSettleInfo result) {
        SetSettleBaseData(fightController, fightRecordId, result);

        var divisionItem = Singleton<DivisionManager>.Instance.GetItem(result.DivisionExp + result.Score);
        division.sprite = SpriteAtlasHelper.LoadSpriteFromAtlas("SpriteAtlas/Division", divisionItem.Icon);
        division.enabled = true;
        divisionLabel.text = divisionItem.Name;
        divisionLabel.enabled = true;
    }

    /// <summary>
    /// Fun mode gives positive scores a plus: 8 shows "+8" and -2 shows "-2".
    /// </summary>
    public void SetSettleData(IFightController fightController, long fightRecordId, FunModeSettleInfo result) {
        SetSettleBaseData(fightController, fightRecordId, result);

        score.text = $"{(result.Score > 0 ? "+" : string.Empty)}{result.Score}";
        score.enabled = true;
    }

    /// <summary>
    /// Room mode prints the score as is.
    /// </summary>
    public void SetSettleData(IFightController fightController, long fightRecordId, RoomModeSettleInfo result) {
        SetSettleBaseData(fightController, fightRecordId, result);

        score.text = result.Score.ToString();
        score.enabled = true;
    }
}

/// <summary>
/// Team results screen with separate row containers and totals for the winning side and the losing
/// side.
/// </summary>
public class TeamModeFightResultView : BaseFightResultView {
    public const string VIEW_NAME = nameof(TeamModeFightResultView);

    [Space]
    [SerializeField]
    private Color winnerTopColor;
    [SerializeField]
    private Color winnerBottomColor;
    [Space]
    [SerializeField]
    private Color loserTopColor;
    [SerializeField]
    private Color loserBottomColor;
    [SerializeField]
    private GameObject winnerHint;
    [SerializeField]
    private GameObject loserHint;
    [Space]
    [SerializeField]
    private Text winnerUnionClearCell;
    [SerializeField]
    private Text loserUnionClearCell;
    [Space]
    [SerializeField]
    private Text scoreLabelLeft;
    [SerializeField]
    private Text scoreLabelRight;
    [SerializeField]
    private Transform winnersRoot;
    [SerializeField]
    private Transform loserSRoot;
    /// <summary>
    /// Seconds of real time before the win or lose hint shows.
    /// </summary>
    [SerializeField, Range(0.1f, 2f)]
    float animaDelay = 1.2f;

    public bool IsWinner { get; private set; }

    /// <summary>
    /// Clears both hints from any earlier use and works out whether the local player's union won.
    /// It then casts the message to the type for the map's game mode; a mismatched message makes
    /// the cast throw, and unlisted modes add no rows.
    /// </summary>
    public override void SetSettleData(IFightController fightController, INotifyFightSettleMsg data) {
        base.SetSettleData(fightController, data);

        winnerHint.SetActive(false);
        loserHint.SetActive(false);

        FightId = data.FightId;
        IsWinner = data.WinnerUnion == fightController.MyContext.Union;

        switch (fightController.Map.GameMode) {
            case GameMode.Fun:
                SetFunModeSettleData(fightController, (NotifyFunModeSettleMsg)data);
                break;
            case GameMode.Competition:
                SetCompetitionModeSettleData(fightController, (NotifyCompetitionModeSettleMsg)data);
                break;
            case GameMode.Room:
                SetRoomModeSettleData(fightController, (NotifyRoomModeSettleMsg)data);
                break;
        }
    }

    void SetResultHint(bool isWinner) {
    }

    void SetCompetitionModeSettleData(IFightController fightController, NotifyCompetitionModeSettleMsg data) {
        SetResultHint(data.WinnerUnion == fightController.MyContext.Union);

        // In-place sort, descending by personal cleared cells, so each side lists its best clearer
        // first.
        data.Results.Sort((a, b) => b.PersonalErasedCellsCount - a.PersonalErasedCellsCount);

        var winnersClearCount = 0;
        var loserClearCount = 0;
        var userId = AppCore.PlayerManager.MyUserId;
        for (int i = 0; i < data.Results.Count; i++) {
            var item = data.Results[i];
            // Only the local player's entry opens the competition settle popup, passing their win
            // flag, experience and score.
            if (item.UserId == userId) {
                var p = (CompetitionModeSettleView)UIViewManager.ShowView("CompetitionModeSettleView");
                p.SetData(data.WinnerUnion == item.Union, item.DivisionExp, item.Score);
            }
            // Players of the winning union go under winnersRoot, and players of every other union
            // go under loserSRoot.
            var r = (data.WinnerUnion == item.Union) ? winnersRoot : loserSRoot;
            if (data.WinnerUnion == item.Union) {
                // The count is assigned rather than summed, so each side shows the
                // UnionErasedCellsCount of its last processed member; this relies on every member
                // of a union carrying the same union total.
                winnersClearCount = item.UnionErasedCellsCount;
            } else {
                loserClearCount = item.UnionErasedCellsCount;
            }
            Debug.LogFormat($"competition : rank={item.Ranking};score={item.Score}");
            var b = AddItem<TeamModeFightRecordItem>(TeamModeFightRecordItem.RES_PATH, r);
            b.SetSettleData(fightController, data.FightId, item);
        }

        // Competition totals are the union clear counts alone, without the combo bonus that fun
        // and room mode add.
        winnerUnionClearCell.text = winnersClearCount.ToString();
        loserUnionClearCell.text = loserClearCount.ToString();

        scoreLabelLeft.text = Language.Division;
        scoreLabelRight.text = Language.Division;
    }

    void SetFunModeSettleData(IFightController fightController, NotifyFunModeSettleMsg data) {
        SetResultHint(data.WinnerUnion == fightController.MyContext.Union);

        data.Results.Sort((a, b) => b.PersonalErasedCellsCount - a.PersonalErasedCellsCount);

        var winnersClearCount = 0;
        var loserClearCount = 0;

        //最大连消数
        var winnerMaxComboCount = 0;
        var loserMaxComboCount = 0;
        for (int i = 0; i < data.Results.Count; i++) {
            var item = data.Results[i];
            var r = (data.WinnerUnion == item.Union) ? winnersRoot : loserSRoot;
            if (data.WinnerUnion == item.Union) {
                // Keeps the best single combo seen so far for each side while rows are added.
                winnerMaxComboCount = Math.Max(winnerMaxComboCount, item.MaxComboxCount);
                winnersClearCount = item.UnionErasedCellsCount;
            } else {
                loserMaxComboCount = Math.Max(loserMaxComboCount, item.MaxComboxCount);
                loserClearCount = item.UnionErasedCellsCount;
            }
            var b = AddItem<TeamModeFightRecordItem>(TeamModeFightRecordItem.RES_PATH, r);
            b.SetSettleData(fightController, data.FightId, item);
        }

        // A side's fun-mode total is its union cleared cells plus its best combo: 60 cleared with
        // a best combo of 7 shows 67. A side with no players shows 0.
        winnerUnionClearCell.text = (winnersClearCount + winnerMaxComboCount).ToString();
        loserUnionClearCell.text = (loserClearCount + loserMaxComboCount).ToString();

        scoreLabelLeft.text = Language.Score;
        scoreLabelRight.text = Language.Score;
    }

    void SetRoomModeSettleData(IFightController fightController, NotifyRoomModeSettleMsg data) {
        SetResultHint(data.WinnerUnion == fightController.MyContext.Union);

        data.Results.Sort((a, b) => b.PersonalErasedCellsCount - a.PersonalErasedCellsCount);

        var winnersClearCount = 0;
        var loserClearCount = 0;

        //最大连消数
        var winnerMaxComboCount = 0;
        var loserMaxComboCount = 0;
        for (int i = 0; i < data.Results.Count; i++) {
            var item = data.Results[i];
            var r = (data.WinnerUnion == item.Union) ? winnersRoot : loserSRoot;
            if (data.WinnerUnion == item.Union) {
                // The per-side clear count comes from the last processed member of each union, and
                // the best combo is tracked the same way as in fun mode.
                winnersClearCount = item.UnionErasedCellsCount;
                winnerMaxComboCount = Math.Max(winnerMaxComboCount, item.MaxComboxCount);
            } else {
                loserClearCount = item.UnionErasedCellsCount;
                loserMaxComboCount = Math.Max(loserMaxComboCount, item.MaxComboxCount);
            }
            var b = AddItem<TeamModeFightRecordItem>(TeamModeFightRecordItem.RES_PATH, r);
            b.SetSettleData(fightController, data.FightId, item);
        }

        // Room totals add each side's best combo to its union clear count, as fun mode does.
        winnerUnionClearCell.text = (winnersClearCount + winnerMaxComboCount).ToString();
        loserUnionClearCell.text = (loserClearCount + loserMaxComboCount).ToString();

        scoreLabelLeft.text = Language.Score;
        scoreLabelRight.text = Language.Score;
    }

    protected override void DoOpenComplete() {
        base.DoOpenComplete();

        // Every mode plays the delayed hint here, competition included.
        StartCoroutine(PlayAnima(IsWinner, animaDelay));
    }

    protected override void DoCloseComplete() {
        // Empties both containers, always taking child 0 since detaching shrinks childCount; each
        // row is uninitialised before it returns to the pool.
        while (winnersRoot.transform.childCount > 0) {
            var child = winnersRoot.transform.GetChild(0);
            child.SetParent(null);
            child.GetComponent<FightRecordBaseItem>().UnInit();
            AppCore.Common.GameObjectPool.Free(child.gameObject);
        }
        while (loserSRoot.transform.childCount > 0) {
            var child = loserSRoot.transform.GetChild(0);
            child.SetParent(null);
            child.GetComponent<FightRecordBaseItem>().UnInit();
            AppCore.Common.GameObjectPool.Free(child.gameObject);
        }
        // Drops whatever was assigned to OnOpenComplete so it does not carry into the next opening
        // of this view.
        OnOpenComplete = null;
        base.DoCloseComplete();
    }

    IEnumerator PlayAnima(bool isWin, float delay) {
        // The real-time wait is unaffected by Time.timeScale.
        yield return new WaitForSecondsRealtime(delay);

        winnerHint.SetActive(isWin);
        loserHint.SetActive(!isWin);
    }
}
