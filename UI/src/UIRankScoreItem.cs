/*
 * Displays one score ranking row and raises OnClick when its toggle turns on; UIRankView uses it
 * both for pooled list rows and for the local player's own row.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIRankScoreItem : MonoBehaviour
{
    /// <summary>
    /// Pool key used by UIRankView when it allocates and frees these rows.
    /// </summary>
    public static string RES_NAME = "Views/Items/PFBRankScoreItem";
    public Text m_Index;
    public HeadIcon m_HeadIcon;
    public SexToggle m_TogSex;
    public Text m_labNickName;
    public ScoreLevelLabel m_labScoreLevel;
    public Text m_LabScore;
    public Text m_labWinReate;
    public ScoreRank m_ScoreRank;
    public event Action<UIRankScoreItem> OnClick;
    public void Refresh(ScoreRank SR)
    {
        m_ScoreRank = SR;
        m_Index.text = SR.Place.ToString();
        // Place 0 shows the no-data text instead of a number.
        if (SR.Place == 0)
        {
            m_Index.text = Language.NoRankData;
        }
        m_HeadIcon.Refresh(SR.HeadIcon);
        m_TogSex.Refresh(SR.Sex);
        m_labNickName.text = SR.NickName;
        m_labScoreLevel.Refresh(SR.Score);
        m_LabScore.text = SR.Score.ToString();
        m_labWinReate.text = string.Format("{0}%", SR.WinRate.ToString());
    }

    public void OnClickItem(bool Value)
    {
        // Deselecting the row never raises OnClick.
        if (Value && OnClick != null)
            OnClick.Invoke(this);
    }
}
