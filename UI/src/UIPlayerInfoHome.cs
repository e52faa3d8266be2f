/*
 * Fills a player profile panel from a PlayerInfo and handles its clicks. Refresh stores the user
 * id and checks whether the profile is the local player's. That check controls the modify button,
 * the head icon mode and whether the signature field is editable. The click handlers test the same
 * id against PlayerManager.MyUserId before opening edit views. Division and score names are looked
 * up from experience or score values through the manager singletons. A signature edit goes to
 * PlayerController only at 30 characters or fewer, and a waiting indicator shows if the request
 * was accepted.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerInfoHome : MonoBehaviour
{
    public HeadIcon m_HeadIcon;
    public Text m_labNickName;
    public Text m_labID;
    public Text m_labDivsion;
    public DivsionIcon m_DivsionIcon;
    public Text m_labScoreLevel;
    public Text m_labScoreExp;
    public Toggle m_togMale;
    public Toggle m_togAvatar;
    public Text m_labAge;
    public Text m_labLocation;
    public InputField m_edtMem;
    public Text m_labFunCount;
    public Text m_labFunWinRate;
    public Text m_labRankCount;
    public Text m_labRankWinRate;
    public Text m_labMaxDivsion;
    public Text m_labMaxScoreLevel;
    public Button m_btnModify;
    public DivisionStar m_DivisionStar;
    /// <summary>
    /// Set only by Refresh; the copy and edit handlers read it, so they act on whichever player was
    /// shown last.
    /// </summary>
    int m_UserId;
    public DivisionStar m_DivisionStarMax;
    public DivsionIcon m_DivsionIconMax;

    public void OnClickID()
    {
        // Copies the id of the shown player, which may be another player's.
        GUIUtility.systemCopyBuffer = m_UserId.ToString();
        HintUtility.ShowHint(Language.UserIdCopySuccesss);
    }
    public void OnClickHeadIcon()
    {
        // Other players' head icons and info do nothing when clicked.
        if (m_UserId == PlayerManager.MyUserId)
            UIViewManager.ShowView(UISetHeadIconView.VIEW_NAME);
    }
    public void OnClickModify()
    {
        if (m_UserId == PlayerManager.MyUserId)
            UIViewManager.ShowView(UIModifyPlayerInfoView.VIEW_NAME);
    }
    public void OnEndEditMemo(string Memo)
    {
        Debug.Log(Memo.Length);
        // A 31-character memo is rejected with a hint and never sent; exactly 30 passes.
        if (Memo.Length > 30)
        {
            HintUtility.ShowHint(Language.MemoTooLong);
            return;
        }
        int code = Singleton<PlayerController>.Instance.ModifySignature(Memo);
        HintUtility.ShowHintAtErrorCode(code);
        // The waiting indicator is hidden again by UIPlayerSpaceView.OnModifySignature when the
        // reply arrives.
        if (code == ErrorCodes.OK)
            Waiting.Show();
    }
    public void Refresh(PlayerInfo Info)
    {
        m_UserId = Info.UserId;
        bool ISelf = Info.UserId == PlayerManager.MyUserId;
        Misc.SetActive(m_btnModify.gameObject, ISelf);
        m_HeadIcon.SetIsSelf(ISelf);
        m_HeadIcon.Refresh(Info.HeadIcon);
        m_labNickName.text = Info.NickName;
        m_labID.text = Info.UserId.ToString();
        // The division name, icon and stars are all derived from the same DivisionExp value.
        m_labDivsion.text = Singleton<DivisionManager>.Instance.GetItem(Info.DivisionExp).Name;
        m_DivsionIcon.Refresh(Info.DivisionExp);
        m_DivisionStar.Refresh(Info.DivisionExp);
        m_labScoreLevel.text = Singleton<ScoreManager>.Instance.GetItem(Info.Score).Name;
        m_labScoreExp.text = Info.Score.ToString();
        // Both toggles are driven by the same male test.
        m_togMale.isOn = Info.Sex == Sex.Male;
        m_togAvatar.isOn = Info.Sex == Sex.Male;
        m_labAge.text = Info.Age.ToString();
        m_labLocation.text = Info.City;
        m_edtMem.text = Info.Signature;
        m_edtMem.interactable = ISelf;
        m_labFunCount.text = Info.FunTimes.ToString();
        // Win rates are printed as given, followed by a percent sign, so 55 becomes "55%".
        m_labFunWinRate.text = string.Format("{0}%", Info.FunWinRate);
        m_labRankCount.text = Info.CompetitionTimes.ToString();
        m_labRankWinRate.text = string.Format("{0}%", Info.CompetitionWinRate);
        m_labMaxDivsion.text = Singleton<DivisionManager>.Instance.GetItem(Info.MaxDivisionExp).Name;
        // The highest division and score are looked up the same way as the current ones, but from
        // the Max fields.
        m_labMaxScoreLevel.text = Singleton<ScoreManager>.Instance.GetItem(Info.MaxScore).Name;
        m_DivisionStarMax.Refresh(Info.MaxDivisionExp);
        m_DivsionIconMax.Refresh(Info.MaxDivisionExp);
    }
}
