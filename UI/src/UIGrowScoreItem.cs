/*
 * Draws one row of the score ladder. Index picks the ScoreTable entry for the title and threshold,
 * and the check is on when Index is at or below the player's current ScoreLevel.
 */
using AppCore;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class UIGrowScoreItem : MonoBehaviour
{
    public Toggle m_togOK;
    public Text m_labTitle;
    public Text m_labScore;

    public void Refresh(int Index)
    {
        ScoreItem sc = Singleton<ScoreManager>.Instance.GetItem(Singleton<PlayerManager>.Instance.MyPlayer.Score);
        m_togOK.isOn = Index <= sc.ScoreLevel;
        sc = Singleton<ScoreManager>.Instance.ScoreTable[Index];
        m_labTitle.text = sc.Name;
        // The "N0" format adds group separators and no decimals, so 12500 shows as 12,500 in an
        // English culture.
        m_labScore.text = sc.ThresholdScore.ToString("N0");
    }
}
