/*
 * Shows score and division leaderboards, with a separate row for the local player and a panel for
 * the selected player. Each query sends a GetRanks request for a type and shows a waiting
 * indicator if it was accepted. The manager's OnGetRanks callback hides the indicator and rebuilds
 * the list for the type it reports. A rebuild returns every existing row to the GameObjectPool
 * with its click handler removed, then allocates one pooled row per entry and selects the first.
 * Clicking a row records its user id, and OnClickSpace uses that id to open the player's space
 * view, falling back to the local player.
 */
using AppCore;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Common;
using Models;

public class UIRankView : UIBaseView
{
    public const string VIEW_NAME = "UIRankView";
    public GameObject m_ScoreList;
    public GameObject m_DivList;
    public UIRankScoreItem m_MyRankScoreItem;
    public Text m_labActiveNickName;
    public Toggle m_togDefaultType;
    public Toggle m_togDefaultRank;
    public SexToggle m_togAvatar;
    /// <summary>
    /// Stays 0 until a row is clicked, and keeps its value across list rebuilds.
    /// </summary>
    int m_ActiveUserId;
    public UIRankDivisionItem m_MyRankDivisionItem;
    protected override void DoOpenStart()
    {
        Singleton<ScoreRankManager>.Instance.OnGetRanks += OnGetRanks;
        Singleton<DivisionRankManager>.Instance.OnGetRanks += OnDivGetRanks;
        base.DoOpenStart();
    }
    public override void Display()
    {
        base.Display();
        // Both tabs are reset to their defaults, and this week's score ranks are requested
        // directly instead of through a toggle callback.
        m_togDefaultType.isOn = true;
        m_togDefaultRank.isOn = true;
        OnClickQueryScore(ScoreRankType.ThisWeek);
        // The avatar stays hidden until a row is clicked.
        Misc.SetActive(m_togAvatar.gameObject, false);
    }
    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
    }
    protected override void DoCloseStart()
    {
        Singleton<ScoreRankManager>.Instance.OnGetRanks -= OnGetRanks;
        Singleton<DivisionRankManager>.Instance.OnGetRanks -= OnDivGetRanks;
        base.DoCloseStart();
    }

    private void OnDivGetRanks(DivisionRankManager arg1, int Code, DivisionRankType type)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        // The list is rebuilt only on success; on failure the previous rows stay.
        if (Code == ErrorCodes.OK)
            RefreshDivList(type);
    }

    private void OnGetRanks(ScoreRankManager arg1, int Code, ScoreRankType type)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == ErrorCodes.OK)
            RefreshScoreList(type);
    }
    private void RefreshScoreList(ScoreRankType type)
    {
        // TypedMyRanks and TypedRanks are looked up by type, so they must hold an entry for type by
        // the time the callback reports success.
        m_MyRankScoreItem.Refresh(Singleton<ScoreRankManager>.Instance.TypedMyRanks[type]);
        // The loop always takes child 0, so it ends only because GameObjectPool.Free removes that
        // child from m_ScoreList.
        while (m_ScoreList.transform.childCount > 0)
        {
            // The toggle is turned off before the row goes back to the pool. The handler is
            // removed because every allocation adds it again, so a reused row would otherwise call
            // OnClickScoreRankItem once per past use.
            m_ScoreList.transform.GetChild(0).GetComponent<Toggle>().isOn = false;
            m_ScoreList.transform.GetChild(0).GetComponent<UIRankScoreItem>().OnClick -= OnClickScoreRankItem;
            GameObjectPool.Free(UIRankScoreItem.RES_NAME, m_ScoreList.transform.GetChild(0).gameObject);
        }
        var lstRanks = Singleton<ScoreRankManager>.Instance.TypedRanks[type];
        for (int i = 0; i < lstRanks.Count; i++)
        {
            UIRankScoreItem Item = GameObjectPool.Allocate(UIRankScoreItem.RES_NAME).GetComponent<UIRankScoreItem>();
            Item.gameObject.SetActive(true);
            Item.Refresh(lstRanks[i]);
            // After reparenting, scale and position are reset so the row sits at identity inside
            // the list's layout.
            Item.transform.SetParent(m_ScoreList.transform);
            Item.transform.localScale = Vector3.one;
            Item.transform.localPosition = Vector3.zero;
            Item.OnClick += OnClickScoreRankItem;
            // Every row joins the list's ToggleGroup, so selecting one row deselects the others.
            Item.GetComponent<Toggle>().group = m_ScoreList.GetComponent<ToggleGroup>();
            Item.GetComponent<Toggle>().isOn = false;
        }
        // An empty list leaves no row selected and keeps the previous active player.
        if (lstRanks.Count > 0)
        {
            m_ScoreList.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
        }
    }

    public void OnClickScoreRankItem(UIRankScoreItem SR)
    {
        // The nickname comes from the row's label, so it matches what the list showed.
        m_ActiveUserId = SR.m_ScoreRank.UserId;
        m_labActiveNickName.text = SR.m_labNickName.text;
        m_togAvatar.Refresh(SR.m_ScoreRank.Sex);
        Misc.SetActive(m_togAvatar.gameObject, true);
    }
    public void OnScoreWeekChange(bool Value)
    {
        if (!Value) return;
        OnClickQueryScore(ScoreRankType.ThisWeek);
    }
    private void OnClickQueryScore(ScoreRankType type)
    {
        int code = Singleton<ScoreRankManager>.Instance.GetRanks(type);
        HintUtility.ShowHintAtErrorCode(code);
        if (code == ErrorCodes.OK)
            Waiting.Show();
    }

    public void OnScorePreWeekChange(bool Value)
    {
        if (!Value) return;
        OnClickQueryScore(ScoreRankType.LastWeek);
    }

    public void OnScoreTopChange(bool Value)
    {
        if (!Value) return;
        OnClickQueryScore(ScoreRankType.Top);
    }
    public void OnClickSpace()
    {
        // An id of 0 or below, including the initial 0 before any click, opens the local player's
        // space instead.
        if (m_ActiveUserId > 0)
            (UIViewManager.ShowView(UIPlayerSpaceView.VIEW_NAME) as UIPlayerSpaceView).RefreshInfo(m_ActiveUserId);
        else
            (UIViewManager.ShowView(UIPlayerSpaceView.VIEW_NAME) as UIPlayerSpaceView).RefreshInfo(PlayerManager.MyUserId);
    }


    public void OnDivLastChange(bool Value)
    {
        if (!Value) return;
        OnClickQueryDiv(DivisionRankType.LastSeason);
    }

    public void OnDivTopChange(bool Value)
    {
        if (!Value) return;
        OnClickQueryDiv(DivisionRankType.Top);
    }

    public void OnDivCurChange(bool Value)
    {
        if (!Value) return;
        OnClickQueryDiv(DivisionRankType.ThisSeason);
    }
    private void OnClickQueryDiv(DivisionRankType type)
    {
        int code = Singleton<DivisionRankManager>.Instance.GetRanks(type);
        HintUtility.ShowHintAtErrorCode(code);
        if (code == ErrorCodes.OK)
            Waiting.Show();
    }
    /// <summary>
    /// Mirrors RefreshScoreList for division ranks, using DivisionRankManager and
    /// UIRankDivisionItem rows.
    /// </summary>
    private void RefreshDivList(DivisionRankType type)
    {
        m_MyRankDivisionItem.Refresh(Singleton<DivisionRankManager>.Instance.TypedMyRanks[type]);
        // As in RefreshScoreList, the loop ends only because each freed child leaves m_DivList.
        while (m_DivList.transform.childCount > 0)
        {
            var child = m_DivList.transform.GetChild(0).gameObject;
            child.GetComponent<Toggle>().isOn = false;
            child.GetComponent<UIRankDivisionItem>().OnClick -= OnClickDivRankItem;
            GameObjectPool.Free(UIRankDivisionItem.RES_NAME, child);
        }
        var lstRanks = Singleton<DivisionRankManager>.Instance.TypedRanks[type];
        for (int i = 0; i < lstRanks.Count; i++)
        {
            UIRankDivisionItem Item = GameObjectPool.Allocate(UIRankDivisionItem.RES_NAME).GetComponent<UIRankDivisionItem>();
            Item.gameObject.SetActive(true);
            Item.Refresh(lstRanks[i]);
            Item.transform.SetParent(m_DivList.transform);
            Item.transform.localScale = Vector3.one;
            Item.transform.localPosition = Vector3.zero;
            Item.OnClick += OnClickDivRankItem;
            Item.GetComponent<Toggle>().group = m_ScoreList.GetComponent<ToggleGroup>();
            Item.GetComponent<Toggle>().isOn = false;
        }
        if (lstRanks.Count > 0)
        {
            // Selects the first division row when there is one.
            m_DivList.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
        }
    }
    public void OnClickScoreChange(bool Value)
    {
        // Switching to the score tab always starts from this week's ranks.
        if (Value)
            OnClickQueryScore(ScoreRankType.ThisWeek);
    }
    public void OnClickDivisionChange(bool Value)
    {
        // Switching to the division tab always starts from this season's ranks.
        if (Value)
            OnClickQueryDiv(DivisionRankType.ThisSeason);
    }

    public void OnClickRankScoreHint()
    {
        HintUtility.ShowHint(Language.RankScoreHint);
    }

    public void OnClickRankDivisionHint()
    {
        HintUtility.ShowHint(Language.RankDivisionHint);
    }

    private void OnClickDivRankItem(UIRankDivisionItem obj)
    {
        // Division rows feed the same active-player fields as score rows, so the last click from
        // either list wins.
        m_ActiveUserId = obj.m_DivisionRank.UserId;
        m_labActiveNickName.text = obj.m_labNickName.text;
        m_togAvatar.Refresh(obj.m_DivisionRank.Sex);
        Misc.SetActive(m_togAvatar.gameObject, true);
    }
}
