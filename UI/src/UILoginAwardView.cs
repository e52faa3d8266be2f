/*
 * Shows whether the "DailyLogin" mission award can be taken and lets the player claim it. Each
 * open subscribes to the award result event, disables the button, and looks the mission up in the
 * local player's mission table. Only the Finished state enables the button with the take label;
 * TimeOut and Taked show the already-taken label, and any other state leaves the label as it was.
 * A click sends the claim request and shows a waiting indicator, which the result handler hides
 * before updating the button. The subscription is removed when closing completes.
 */
using AppCore;
using AppCore.Controllers;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UILoginAwardView : UIBaseView {
    public const string VIEW_NAME = "UILoginAwardView";
    
    //新手登入奖励
    const string MissionName = "DailyLogin";
    [SerializeField]private Button m_buttom;
    [SerializeField]private Text m_label;
    /// <summary>
    /// Filled by the lookup in DoOpenStart; OnClickTakeAward treats null as a missing mission and
    /// sends nothing.
    /// </summary>
    private Mission _loginMission;
    
    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        PlayerController.Instance.OnTakeMissionAward += OnTakeMissionAward;
        // The button starts disabled on every open, so only a Finished mission can enable it.
        m_buttom.interactable = false;
        if (PlayerManager.Instance.MyPlayer.Missions.TryGetValue(MissionName,out _loginMission))
        {
            switch (_loginMission.State)
            {
                case MissionState.Finished:
                {
                    m_label.text = Language.TakeAward;
                    m_buttom.interactable = true;
                }
                    break;
                case MissionState.TimeOut:
                case MissionState.Taked:
                {
                    m_label.text =Language.AwardBeTaked;
                }
                    break;

            }
            
        }
    }

    protected override void DoCloseComplete()
    {
        PlayerController.Instance.OnTakeMissionAward -= OnTakeMissionAward;
        base.DoCloseComplete();
    }

    private void OnTakeMissionAward(PlayerController controller, int errorCode, string missionName)
    {
        // The waiting indicator shown by OnClickTakeAward is hidden whether the claim succeeded or
        // failed.
        Waiting.Hide();
        if (errorCode == ErrorCodes.OK)
        {
            // On success the button is locked and the label switched, matching what DoOpenStart
            // shows for a Taked mission.
            m_buttom.interactable = false;
            m_label.text =Language.AwardBeTaked;
            HintUtility.ShowHint(Language.TakeAwardSuccess);
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(errorCode);
        }
    }

    public void OnClickTakeAward()
    {
        if (_loginMission==null)
        {
            HintUtility.ShowHint(Language.MissionNotExist);
            return;
        }

        int resultcode = PlayerController.Instance.TakeMissionAward(_loginMission.MissionName);
        // Only an OK return shows the waiting indicator, which OnTakeMissionAward later hides; any
        // other code is reported at once.
        if (resultcode == ErrorCodes.OK)
        {
            Waiting.Show();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(resultcode);
        }
    }
}
