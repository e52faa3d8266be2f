/*
 * Fills a match member row with the member's nickname and sex avatar, and leaves the level label
 * empty.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIMatchingMember : MonoBehaviour
{
    public Text m_labNickName;

    public Text m_labLevel;

    public SexToggle m_Avatar;


    public void Refresh(FightMatchMember Member, GameMode Mode)
    {
        m_labNickName.text = Member.Info.NickName;
        m_labLevel.text = "";
        m_Avatar.Refresh(Member.Info.Sex);
    }

}
