/*
 * Hosts a player's space view: it requests a player's info by user id and hands the reply to the
 * embedded UIPlayerInfoHome panel. RefreshInfo records the id and sends the request, and the reply
 * arrives through OnGetPlayerInfo. That handler and four modify handlers are subscribed in
 * DoOpenStart and removed in DoCloseStart. Nickname, age and sex change replies re-request the
 * info only when the shown player is the local one. A failed signature change always re-requests
 * it, and a failed info fetch closes the view.
 */
using AppCore;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Common;
using Models;
using AppCore.Controllers;

public class UIPlayerSpaceView : UIBaseView
{
    public const string VIEW_NAME = "UIPlayerSpaceView";
    public Toggle m_ToggleHome;
    public UIPlayerInfoHome m_InfoHome;
    int m_UserId;

    public void RefreshInfo(int UserId)
    {
        m_UserId = UserId;
        // The returned code only says whether the request went out; the player data arrives later
        // through OnGetPlayerInfo.
        int code = Singleton<PlayerController>.Instance.GetPlayerInfo(UserId);
        HintUtility.ShowHintAtErrorCode(code);
        if (code == ErrorCodes.OK)
            Waiting.Show();
    }
    protected override void DoOpenStart()
    {
        Singleton<PlayerController>.Instance.OnGetPlayerInfo += OnGetPlayerInfo;
        Singleton<PlayerController>.Instance.OnModifyNickName += OnModifyNickName;
        Singleton<PlayerController>.Instance.OnModifyAge += OnModifyAge;
        Singleton<PlayerController>.Instance.OnModifySex += OnModifySex;
        Singleton<PlayerController>.Instance.OnModifySignature += OnModifySignature;
        base.DoOpenStart();
    }
    public override void Display()
    {
        base.Display();
        // The home tab is selected again each time the view is displayed.
        m_ToggleHome.isOn = true;
    }
    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
    }
    private void OnModifySignature(PlayerController arg1, int Code)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        // After a failure the input field still holds the typed text, so refetching replaces it
        // with the stored signature.
        if (Code != ErrorCodes.OK)
            Singleton<PlayerController>.Instance.GetPlayerInfo(m_UserId);
    }
    protected override void DoCloseStart()
    {
        Singleton<PlayerController>.Instance.OnGetPlayerInfo -= OnGetPlayerInfo;
        Singleton<PlayerController>.Instance.OnModifyNickName -= OnModifyNickName;
        Singleton<PlayerController>.Instance.OnModifyAge -= OnModifyAge;
        Singleton<PlayerController>.Instance.OnModifySex -= OnModifySex;
        Singleton<PlayerController>.Instance.OnModifySignature -= OnModifySignature;
        base.DoCloseStart();
    }

    private void OnModifySex(PlayerController arg1, int Code)
    {
        // The reply code is not checked, so the info is refetched after any reply while the local
        // player's space is shown.
        if (m_UserId == PlayerManager.MyUserId)
            Singleton<PlayerController>.Instance.GetPlayerInfo(m_UserId);
    }

    private void OnModifyAge(PlayerController arg1, int Code)
    {
        if (m_UserId == PlayerManager.MyUserId)
            Singleton<PlayerController>.Instance.GetPlayerInfo(m_UserId);
    }

    private void OnModifyNickName(PlayerController arg1, int Code)
    {
        if (m_UserId == PlayerManager.MyUserId)
            Singleton<PlayerController>.Instance.GetPlayerInfo(m_UserId);
    }
    private void OnGetPlayerInfo(PlayerController arg1, int Code, PlayerInfo Info)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        // The panel is redrawn only on success; any failure code closes the whole view after its
        // hint.
        if (Code == ErrorCodes.OK)
            m_InfoHome.Refresh(Info);
        else
            Close();
    }
    public void OnClickClose()
    {
        Close();
    }
    public void OnClickInTheDeveloping(bool Value)
    {
        // Only the toggle turning on shows the hint; turning off is ignored.
        if (Value)
            HintUtility.ShowHint(Language.InTheDeveloping);
    }
    public void OnClickHome(bool Value)
    {
    }


}
