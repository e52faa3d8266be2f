/*
 * Builds the solo-match results screen. SoloModeFightResultView takes a settle message and picks a
 * handler by the map's game mode. The handler sorts the players by ranking and adds one
 * SoloModeFightRecordItem row per player under playerRecordsRoot through AddItem. Each row first
 * fills the fields every mode shares (rank, name, head icon, clear and combo counts, colours),
 * then mode-specific ones: a signed score for fun mode, the resulting division for competition
 * mode, a plain score for room mode. DoOpenComplete reads the IsWinner and IsCompetitionMode
 * values set by SetSettleData to decide on the delayed win/lose hint, and closing hands every row
 * back to the pool.
 */
using AppCore;
using AppCore.Common;
using AppCore.Controllers;
using Common;
using Models;
using Models.Msgs;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

/// <summary>
/// One player's row in the solo results list; it uses the base item's UserId, FightRecordId and
/// friend and report buttons.
/// </summary>
public class SoloModeFightRecordItem : FightRecordBaseItem {
    /// <summary>
    /// Resource path the result view passes to AddItem to create this row.
    /// </summary>
    public const string RES_PATH = "Views/Items/SoloModeFightRecordItem";

    [SerializeField]
    private Color winnerColor;
    [SerializeField]
    private Color loserColor;
    [Space]
    [SerializeField]
    private Image isMySelf;
    /// <summary>
    /// Indexed directly by ranking, so rankings 1 to 3 use elements 1 to 3 and the array needs at
    /// least four entries.
    /// </summary>
    [Space, Tooltip("单局排名")]
    [SerializeField]
    private Sprite[] rankingIcons;
    [SerializeField, Tooltip("单局排名")]
    private Image rankingImg;
    [SerializeField, Tooltip("单局排名")]
    private Text rankingText;
    [Space]
    [SerializeField]
    private HeadIcon headIcon;
    [SerializeField]
    private PlayerSexIcon playerSex;
    [SerializeField]
    private Text nickname;
    [Space, Tooltip("眼明手快")]
    [SerializeField]
    private Image evalutionFrame1;
    [SerializeField, Tooltip("连消高手")]
    private Image evalutionFrame2;
    [Space, Tooltip("清除元素")]
    [SerializeField]
    private Text clear;
    [SerializeField, Tooltip("最大连消数")]
    private Text combo;
    [SerializeField, Tooltip("积分")]
    private Text score;
    [SerializeField, Tooltip("段位")]
    private Image division;
    [SerializeField, Tooltip("段位")]
    private Text divisionText;

    /// <summary>
    /// Fills the fields every mode shares and resets the mode-specific ones; each public
    /// SetSettleData overload calls it first and then enables only what its mode shows, so a reused
    /// row keeps no stale score or division.
    /// </summary>
    void SetSettleBaseData(IFightController fightController, long fightRecordId, in IFightSettleDetails result) {
        Init();

        // Score and division start hidden; only the matching overload turns its own one back on.
        score.enabled = false;
        division.enabled = false;
        divisionText.enabled = false;
        // Only first place gets winnerColor; rankings 1, 2 and 5 give one winner-coloured row and
        // two loser-coloured rows.
        var color = result.Ranking == 1 ? winnerColor : loserColor;
        rankingText.color = color;
        nickname.color = color;
        clear.color = color;
        combo.color = color;
        score.color = color;
        divisionText.color = color;
        // Both evaluation frames are cleared here and switched on by the overloads from isWinner
        // and isMaxCombo.
        evalutionFrame1.gameObject.SetActive(false);
        evalutionFrame2.gameObject.SetActive(false);

        // The local player's row shows the self marker and hides the add-friend and report
        // buttons.
        var isMe = result.UserId == PlayerManager.MyUserId;
        isMySelf.enabled = isMe;
        addFriendBtn.gameObject.SetActive(!isMe);
        reportCheaterBtn.gameObject.SetActive(!isMe);

        UserId = result.UserId;
        FightRecordId = fightRecordId;

        // Rankings up to 3 show an icon picked with the ranking as index; higher rankings show the
        // number as text, e.g. ranking 7 shows "7".
        if (result.Ranking <= 3) {
            rankingText.enabled = false;
            rankingImg.enabled = true;
            rankingImg.sprite = rankingIcons[result.Ranking];
        } else {
            rankingImg.enabled = false;
            rankingText.enabled = true;
            rankingText.text = result.Ranking.ToString();
        }

        // Name, sex and head icon come from the controller's per-user context, so Contexts must
        // hold an entry for every UserId in the results.
        var c = fightController.Contexts[result.UserId];

        nickname.text = c.Nickname;
        playerSex.Sex = c.Sex;
        headIcon.Refresh(c.HeadIcon);

        clear.text = $"{result.PersonalErasedCellsCount}/{result.ValidCellsMaxCount}";
        // The combo target is half the valid cell count minus one, using integer division: 40 or
        // 41 valid cells both give 19, so a max combo of 5 shows "5/19".
        combo.text = $"{result.MaxComboxCount}/{result.ValidCellsMaxCount / 2 - 1}";
    }

    /// <summary>
    /// Fun mode adds the evaluation frames and a signed score to the shared fields.
    /// </summary>
    public void SetSettleData(IFightController fightController, long fightRecordId, in FunModeSettleInfo result, bool isWinner, bool isMaxCombo) {
        SetSettleBaseData(fightController, fightRecordId, result);

        if (isWinner) {
            evalutionFrame1.gameObject.SetActive(true);
        }
        if (isMaxCombo) {
            evalutionFrame2.gameObject.SetActive(true);
        }
        // Positive scores get a leading plus, and zero and negatives print as is: 12 gives "+12",
        // 0 gives "0", -3 gives "-3".
        score.text = $"{(result.Score > 0 ? "+" : string.Empty)}{result.Score}";
        score.enabled = true;
    }

    /// <summary>
    /// Competition mode shows the division reached after this fight in place of a score.
    /// </summary>
    public void SetSettleData(IFightController fightController, long fightRecordId, in CompetitionModeSettleInfo result, bool isWinner, bool isMaxCombo) {
        SetSettleBaseData(fightController, fightRecordId, result);

        if (isWinner) {
            evalutionFrame1.gameObject.SetActive(true);
        }
        if (isMaxCombo) {
            evalutionFrame2.gameObject.SetActive(true);
        }

        // The division is looked up from experience plus this fight's score; 120 experience and a
        // score of -20 look up 100.
        var divisionItem = Singleton<DivisionManager>.Instance.GetItem(result.DivisionExp + result.Score);
        division.sprite = SpriteAtlasHelper.LoadSpriteFromAtlas("SpriteAtlas/Division", divisionItem.Icon);
        division.enabled = true;
        divisionText.text = divisionItem.Name;
        divisionText.enabled = true;
    }

    /// <summary>
    /// Room mode prints the score with no sign prefix.
    /// </summary>
    public void SetSettleData(IFightController fightController, long fightRecordId, RoomModeSettleInfo result, bool isWinner, bool isMaxCombo) {
        SetSettleBaseData(fightController, fightRecordId, result);

        if (isWinner) {
            evalutionFrame1.gameObject.SetActive(true);
        }
        if (isMaxCombo) {
            evalutionFrame2.gameObject.SetActive(true);
        }
        score.text = result.Score.ToString();
        score.enabled = true;
    }
}


/// <summary>
/// Solo results screen; each mode's fill method sorts Results by ranking and adds one row per
/// player.
/// </summary>
public class SoloModeFightResultView : BaseFightResultView {
    public const string VIEW_NAME = nameof(SoloModeFightResultView);

    [Space]
    [SerializeField]
    private GameObject winnerHint;
    [SerializeField]
    private GameObject loserHint;
    [Space]
    [SerializeField]
    private GameObject competitionHint;
    [SerializeField]
    private Text scoreLabel;
    [SerializeField]
    private Transform playerRecordsRoot;
    [SerializeField, Range(0.1f, 2f)]
    float animaDelay = 1.2f;

    public bool IsWinner { get; private set; }

    /// <summary>
    /// Set only in competition mode; DoOpenComplete then skips the hint animation.
    /// </summary>
    public bool IsCompetitionMode { get; private set; }

    /// <summary>
    /// Resets the hints and the competition flag from any earlier use, works out whether the local
    /// player's union won, then casts the message to the type for the map's game mode. A message
    /// whose type does not match its mode makes the cast throw, and any other mode adds no rows.
    /// </summary>
    public override void SetSettleData(IFightController fightController, INotifyFightSettleMsg data) {
        base.SetSettleData(fightController, data);

        competitionHint.SetActive(false);
        winnerHint.SetActive(false);
        loserHint.SetActive(false);
        IsCompetitionMode = false;

        FightId = data.FightId;
        IsWinner = data.WinnerUnion == fightController.MyContext.Union;

        switch (fightController.Map.GameMode) {
            case GameMode.Fun:
                SetFunModeSettleData(fightController, (NotifyFunModeSettleMsg)data);
                break;
            case GameMode.Competition:
                IsCompetitionMode = true;
                SetCompetitionModeSettleData(fightController, (NotifyCompetitionModeSettleMsg)data);
                break;
            case GameMode.Room:
                SetRoomModeSettleData(fightController, (NotifyRoomModeSettleMsg)data);
                break;
        }
    }

    void SetCompetitionModeSettleData(IFightController fightController, NotifyCompetitionModeSettleMsg data) {
        competitionHint.SetActive(true);

        // Sorts the message's own list in place, ascending by ranking, so rows are added from
        // first place down.
        data.Results.Sort((a, b) => a.Ranking - b.Ranking);

        scoreLabel.text = Language.Division;

        var userId = PlayerManager.MyUserId;
        // Every player whose max combo equals the top value gets the combo frame, so ties flag
        // several rows: combos 5, 8 and 8 flag two.
        var maxComboxCount = data.Results.Max(a => a.MaxComboxCount);
        for (int i = 0; i < data.Results.Count; i++) {
            var item = data.Results[i];
            // Only the local player's entry opens the competition settle popup, passing their win
            // flag, experience and score.
            if (item.UserId == userId) {
                var p = (CompetitionModeSettleView)UIViewManager.ShowView("CompetitionModeSettleView");
                p.SetData(data.WinnerUnion == item.Union, item.DivisionExp, item.Score);
            }
            Debug.LogFormat($"competition : rank={item.Ranking};score={item.Score}");
            var r = AddItem<SoloModeFightRecordItem>(SoloModeFightRecordItem.RES_PATH, playerRecordsRoot);
            r.SetSettleData(fightController, data.FightId, item, data.WinnerUnion == item.Union, maxComboxCount == item.MaxComboxCount);
        }
    }

    void SetFunModeSettleData(IFightController fightController, NotifyFunModeSettleMsg data) {
        data.Results.Sort((a, b) => a.Ranking - b.Ranking);

        scoreLabel.text = Language.Score;

        var maxComboxCount = data.Results.Max(a => a.MaxComboxCount);
        for (int i = 0; i < data.Results.Count; i++) {
            var item = data.Results[i];
            var r = AddItem<SoloModeFightRecordItem>(SoloModeFightRecordItem.RES_PATH, playerRecordsRoot);
            r.SetSettleData(fightController, data.FightId, item, data.WinnerUnion == item.Union, maxComboxCount == item.MaxComboxCount);
        }
    }

    void SetRoomModeSettleData(IFightController fightController, NotifyRoomModeSettleMsg data) {
        data.Results.Sort((a, b) => a.Ranking - b.Ranking);

        scoreLabel.text = Language.Score;
        var maxComboxCount = data.Results.Max(a => a.MaxComboxCount);
        for (int i = 0; i < data.Results.Count; i++) {
            var item = data.Results[i];
            var r = AddItem<SoloModeFightRecordItem>(SoloModeFightRecordItem.RES_PATH, playerRecordsRoot);
            r.SetSettleData(fightController, data.FightId, item, data.WinnerUnion == item.Union, maxComboxCount == item.MaxComboxCount);
        }
    }

    protected override void DoOpenComplete() {
        base.DoOpenComplete();

        // Competition mode gets no delayed hint; the other modes show the winner or loser hint
        // after animaDelay.
        if (!IsCompetitionMode) {
            StartCoroutine(PlayAnima(IsWinner, animaDelay));
        }
    }

    protected override void DoCloseComplete() {
        // Always takes child 0 because detaching a child lowers childCount; each row is
        // uninitialised before it goes back to the pool.
        while (playerRecordsRoot.transform.childCount > 0) {
            var child = playerRecordsRoot.transform.GetChild(0);
            child.SetParent(null);
            child.GetComponent<FightRecordBaseItem>().UnInit();
            AppCore.Common.GameObjectPool.Free(child.gameObject);
        }

        base.DoCloseComplete();
    }

    IEnumerator PlayAnima(bool isWin, float delay) {
        // WaitForSecondsRealtime ignores Time.timeScale, so the delay holds even if game time is
        // scaled or paused.
        yield return new WaitForSecondsRealtime(delay);

        winnerHint.SetActive(isWin);
        loserHint.SetActive(!isWin);
    }
}
