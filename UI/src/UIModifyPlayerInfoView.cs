/*
 * Edits the local player's nickname, sex and age. DoOpenStart subscribes to the three modify
 * results and DoCloseStart removes them, while DoOpenComplete fills the widgets from the player.
 * Each edit handler sends a request, shows a waiting indicator when the call returns OK and
 * reports the code; the result handlers hide the indicator again. While Refresh writes widget
 * values, bRefreshing is raised so the change events those writes cause send no requests.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using Live;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;
using Models.Enums;

public class UIModifyPlayerInfoView : UIBaseView
{
    public static string VIEW_NAME = "UIModifyPlayerInfoView";
    public HeadIcon m_HeadIcon;
    public InputField m_edtNickname;
    public Text m_labModifyCount;
    public Toggle[] m_togsSex;
    public Dropdown m_comboxAge;
    
    /// <summary>
    /// True only during Refresh; the sex and age change handlers return early while it is set.
    /// </summary>
    bool bRefreshing = false;

    public void Refresh()
    {
        Player player = PlayerManager.Instance.MyPlayer;
        bRefreshing = true;
        
        m_HeadIcon.SetIsSelf(true);
        m_HeadIcon.Refresh(player.HeadIcon);
        
        m_edtNickname.text = player.NickName;

        m_labModifyCount.text = player.FreeModifyTimesOfNickName.ToString();

        Debug.Log("(int)P.Sex:" + (int)player.Sex);
        // The enum's integer value indexes the toggle array, so the array order must match the Sex
        // values; a value of 1 turns on m_togsSex[1], and a value past the array end throws.
        m_togsSex[((int)player.Sex)].isOn = true;

        // Ages 1 to 100 map to dropdown indices 0 to 99; an age of 18 selects index 17, and
        // OnAgeChange adds 1 back.
        m_comboxAge.value = player.Age - 1;
        
        bRefreshing = false;
    }

    protected override void DoOpenStart()
    {
        PlayerController.Instance.OnModifyNickName += OnModifyNickName;
        PlayerController.Instance.OnModifyAge += OnModifyAge;
        PlayerController.Instance.OnModifySex += OnModifySex;
        base.DoOpenStart();
    }
    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        Refresh();
    }
    
    void OnModifySex(PlayerController arg1, int Code)
    {
        HintUtility.ShowHintAtErrorCode(Code);
        Waiting.Hide();
    }

    void OnModifyAge(PlayerController arg1, int Code)
    {
        HintUtility.ShowHintAtErrorCode(Code);
        Waiting.Hide();
    }

    void OnModifyNickName(PlayerController arg1, int Code)
    {
        HintUtility.ShowHintAtErrorCode(Code);
        Waiting.Hide();
        // Only a successful rename refreshes the view, which also updates the free rename count
        // label.
        if (Code == ErrorCodes.OK)
        {
            HintUtility.ShowHint(Language.ModifyNicknameSuccess);
            Refresh();
        }
    }
    protected override void DoCloseStart()
    {
        PlayerController.Instance.OnModifyNickName -= OnModifyNickName;
        PlayerController.Instance.OnModifyAge -= OnModifyAge;
        PlayerController.Instance.OnModifySex -= OnModifySex;
        base.DoCloseStart();
    }

    public void OnSexFemaleChange(bool Value)
    {
        // Only the toggle turning on sends a request; the event from the other toggle turning off
        // is ignored.
        if (Value && !bRefreshing)
        {
            int Code = PlayerController.Instance.ModifySex(Sex.Female);
            if (Code == ErrorCodes.OK)
            {
                Waiting.Show();
            }

            // The code is reported even when it is OK, before the result event arrives.
            HintUtility.ShowHintAtErrorCode(Code);
        }
    }

    public void OnSexMaleChange(bool Value)
    {
        if (Value && !bRefreshing)
        {
            int Code = PlayerController.Instance.ModifySex(Sex.Male);
            if (Code == ErrorCodes.OK)
            {
                Waiting.Show();
            }
            
            HintUtility.ShowHintAtErrorCode(Code);
        }
    }

    /// <summary>
    /// Setting dropdown values in Refresh also raises this event; bRefreshing keeps that from sending a
    /// request.
    /// </summary>
    public void OnAgeChange(int Index)
    {
        if (bRefreshing)
        {
            return;
        }

        // Converts the zero-based index back to an age: index 0 sends 1, index 99 sends 100.
        int Code = PlayerController.Instance.ModifyAge(Index + 1);
        if (Code == ErrorCodes.OK)
        {
            Waiting.Show();
        }
        
        HintUtility.ShowHintAtErrorCode(Code);
    }

    public void OnClickModifyNickname()
    {
        ConfirmDialogView.Confirm(Language.ModifyNicknameHint, delegate (bool ok)
        {
            if (ok)
            {
                // Sends the input field's current text only after the player confirms the dialog.
                int Code = PlayerController.Instance.ModifyNickName(m_edtNickname.text);
                if (Code == ErrorCodes.OK)
                {
                    Waiting.Show();
                }
                
                HintUtility.ShowHintAtErrorCode(Code);
            }
        }, true, Language.Confirm, Language.Cancel);
    }

    protected override void DoInit()
    {
        // Builds 100 options labelled "1" to "100" before the base DoInit runs; they are appended
        // to any options the dropdown already has.
        for (int i = 0; i < 100; i ++)
        {
            m_comboxAge.options.Add(new Dropdown.OptionData((i + 1).ToString()));
        }
        
        base.DoInit();
    }

    public void OnClickClose()
    {
        Close();
    }

    public void OnClickHeadIcon()
    {
        UIViewManager.ShowView(UISetHeadIconView.VIEW_NAME);
    }
}
