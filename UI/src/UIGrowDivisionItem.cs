/*
 * Draws one division badge in the growth view. Refresh(Index) finds the player's current division
 * from DivisionExp, masks badges above it and sets the level toggles. Update then keeps m_Effect
 * horizontally aligned with the current level's toggle. m_Index stays -1 until the first Refresh,
 * which keeps Update idle until then.
 */
using AppCore;
using Models;
using UnityEngine;
using UnityEngine.UI;
using System;
using Common;

public class UIGrowDivisionItem : MonoBehaviour
{
    public Image m_imgMask;
    int m_Index = -1;
    public GameObject m_light;
    public Toggle[] m_togLevels;
    public GameObject m_Effect;
    DivisionItem m_Item;

    public void Refresh(int Index)
    {
        m_Index = Index;
        m_Item = Singleton<DivisionManager>.Instance.GetItem(Singleton<PlayerManager>.Instance.MyPlayer.DivisionExp);
        // Example with Division 2 and DivisionLevel 1: badge 1 has all toggles on, badge 2 has
        // toggles 0 and 1 on with the effect on toggle 1, and badge 3 is masked with all toggles
        // off.
        bool isOn = Index <= m_Item.Division;
        m_imgMask.gameObject.SetActive(!isOn);
        Misc.SetActive(m_light, isOn);
        if (isOn)
        {
            for (int i = 0; i < m_togLevels.Length; i ++)
            {
                bool isCurrentLevel = false;
                if (m_Item.DivisionLevel == i && Index == m_Item.Division)
                {
                    isCurrentLevel = true;
                }

                if (Index < m_Item.Division)
                {
                    m_togLevels[i].isOn = true;
                }
                else if (Index == m_Item.Division)
                {
                    m_togLevels[i].isOn = i <= m_Item.DivisionLevel;
                }
                else
                {
                    m_togLevels[i].isOn = false;
                }

                if (isCurrentLevel)
                {
                    m_Effect.transform.position = m_togLevels[i].gameObject.transform.position;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_togLevels.Length; i ++)
            {
                m_togLevels[i].isOn = false;
            }
        }
    }

    void Update()
    {
        if (m_Index < 0)
        {
            return;
        }

        for (int i = 0; i < m_togLevels.Length; i ++)
        {
            // Only the badge that matches the current division moves the effect. Every other badge
            // leaves it where it is.
            if (m_Item.DivisionLevel == i && m_Index == m_Item.Division)
            {
                Vector3 v = m_togLevels[i].gameObject.transform.position;
                // Only x and z follow the toggle, and y keeps the effect's current height.
                v.y = m_Effect.transform.position.y;
                m_Effect.transform.position = new Vector3(v.x, v.y, v.z);
            }
        }
    }
}
