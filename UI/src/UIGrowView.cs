/*
 * Drives the growth screen, refreshing every score row and division badge with its array index
 * once opening completes. Turning the division toggle on shows the panel and refreshes the badges
 * again, and turning it off only hides the panel.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class UIGrowView : UIBaseView
{
    public const string VIEW_NAME = "UIGrowView";

    public UIGrowScoreItem[] m_ScoreItem;
    public UIGrowDivisionItem[] m_DivisionItem;
    public GameObject m_pnlDivision;

    protected override void DoOpenComplete()
    {
        Refresh();
        base.DoOpenComplete();
    }

    public void OnClickDivision(bool Value)
    {
        Misc.SetActive(m_pnlDivision, Value);
        if (Value)
        {
            for (int i = 0; i < m_DivisionItem.Length; i ++)
            {
                m_DivisionItem[i].Refresh(i);
            }
        }
    }

    public void Refresh()
    {
        // Item i receives index i, so the order of the serialized arrays must match the score
        // table and the division order.
        for (int i = 0; i < m_ScoreItem.Length; i ++)
        {
            m_ScoreItem[i].Refresh(i);
        }

        for (int i = 0; i < m_DivisionItem.Length; i ++)
        {
            m_DivisionItem[i].Refresh(i);
        }
    }

    public void OnClickDivHelp()
    {
        UIViewManager.ShowView(UIDivisionHelpView.VIEW_NAME);
    }
}
