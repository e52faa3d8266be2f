/*
 * Displays one division ranking row and raises OnClick when its toggle turns on; UIRankView
 * allocates these rows from a pool and listens to OnClick.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIRankDivisionItem : MonoBehaviour
{
    /// <summary>
    /// Pool key used by UIRankView when it allocates and frees these rows.
    /// </summary>
    public static string RES_NAME = "Views/Items/PFBRankDivisionItem";
    public Text m_Index;
    public HeadIcon m_HeadIcon;
    public SexToggle m_TogSex;
    public Text m_labNickName;
    public DivsionLabel m_labDivsion;
    public Text m_labWinReate;
    public DivisionRank m_DivisionRank;
    public event Action<UIRankDivisionItem> OnClick;
    public void Refresh(DivisionRank DR)
    {
        m_DivisionRank = DR;
        m_Index.text = DR.Place.ToString();
        // Place 0 shows the no-data text instead of a number.
        if (DR.Place == 0)
        { 
            m_Index.text = Language.NoRankData;
        }
        m_HeadIcon.Refresh(DR.HeadIcon);
        m_TogSex.Refresh(DR.Sex);
        m_labNickName.text = DR.NickName;
        m_labDivsion.Refresh(DR.DivisionExp);
        m_labWinReate.text = string.Format("{0}%", DR.WinRate.ToString());
    }

    public void OnClickItem(bool Value)
    {
        // Deselecting the row never raises OnClick.
        if (Value && OnClick != null)
            OnClick.Invoke(this);
    }

}
