/*
 * Lets the player pick a fight mode: ranked, casual, custom room or quick match. On open, the
 * player's best score is checked against the rank threshold from Misc.json to lock or unlock
 * ranked play. The room buttons go through CreateRoom, which picks a map and asks RoomManager for
 * a room, while quick match asks FightMatchManager. An accepted request shows the waiting
 * indicator, and every code is passed to the hint utility.
 */
using System.Linq;
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIChooseFightModeView : UIBaseView
{
    public static string VIEW_NAME = "UIChooseFightModeView";
    public Button m_BtnRank;
    public Image m_imgRankMask;
    public Text m_labRanMaskText;
    bool m_bQuick = false;
    public void OnClickHelp()
    {
        UIViewManager.ShowView(UIHelpView.VIEW_NAME);
    }

    public void OnClickReturn()
    {
        Close();
    }

    public void OnClickPVE()
    {
        HintUtility.ShowHint(Language.InTheDeveloping);
    }

    protected override void DoOpenStart()
    {
        m_bQuick = false;
        base.DoOpenStart();

        int ScoreOfMatchFight = Singleton<ConfigManager>.Instance.Get<Models.Misc>("Misc.json").ScoreOfMatchFight;
        ScoreItem item = Singleton<ScoreManager>.Instance.GetItem(ScoreOfMatchFight);
        // The mask text names the ScoreItem returned for the threshold score.
        m_labRanMaskText.text = string.Format(Language.RankLevelHint, item.Name);
        // Unlocking needs MaxScore to be at least the threshold. With a threshold of 1200, a best
        // score of 1199 keeps the button disabled and the mask shown, while 1200 unlocks it.
        bool rankUnlocked = Singleton<PlayerManager>.Instance.MyPlayer.MaxScore >= ScoreOfMatchFight;
        m_BtnRank.interactable = rankUnlocked;
        Misc.SetActive(m_imgRankMask.gameObject, !rankUnlocked);
    }

    /// <summary>
    /// 区分段位按钮
    /// </summary>
    public void OnClickRank()
    {
        CreateRoom("Solo", "Match", GameMode.Competition, PropsModeOption.NotHave);
    }

    /// <summary>
    /// 休闲模式
    /// </summary>
    public void OnClickFun()
    {
        CreateRoom("Solo", "Match", GameMode.Fun, PropsModeOption.NotHave);
    }

    /// <summary>
    /// 自定义房间
    /// </summary>
    public void OnClickRoom()
    {
        CreateRoom("Solo", "Solo", GameMode.Room, PropsModeOption.NotHave);
    }

    private void CreateRoom(string MapScheme, string RoomScheme, GameMode Mode, PropsModeOption Option)
    {
        Map Candidate = Singleton<MapSelector>.Instance.Select(Mode, MapScheme, Option);

        RoomOption RoomOption = new RoomOption
        {
            PropsModeOption = Option
        };

        int Code = 0;
        // A custom room uses the selected map's own room scheme; other modes use the passed
        // scheme, so ranked and casual both ask for a "Match" room.
        if (Mode == GameMode.Room)
        {
            Code = Singleton<RoomManager>.Instance.AddRoom(Candidate.RoomScheme, Candidate.Name, RoomOption);
        }
        else
        {
            Code = Singleton<RoomManager>.Instance.AddRoom(RoomScheme, Candidate.Name, RoomOption);
        }

        HintUtility.ShowHintAtErrorCode(Code);

        if (Code == ErrorCodes.OK)
        {
            Waiting.Show();
        }
    }

    /// <summary>
    /// Quick match uses a Fun map, with or without props.
    /// </summary>
    public void OnClickQuick()
    {
        // Props are set to Rand here, unlike the room buttons, which pass NotHave.
        Map Candidate = Singleton<MapSelector>.Instance.Select(GameMode.Fun, "Solo", PropsModeOption.Rand);
        int Code = Singleton<FightMatchManager>.Instance.StartQuickMatch(Candidate.Name);
        HintUtility.ShowHintAtErrorCode(Code);

        if (Code == ErrorCodes.OK)
        {
            Waiting.Show();
        }
    }
}
