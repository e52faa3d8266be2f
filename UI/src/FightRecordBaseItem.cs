/*
 * A row of one fight record with add-friend and report buttons. Each button is disabled once a
 * success reply for this row's UserId arrives. Init and UnInit must be paired, because they add
 * and remove handlers on shared managers.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class FightRecordBaseItem : MonoBehaviour
{
    [SerializeField]
    protected Button addFriendBtn;

    [SerializeField]
    protected Button reportCheaterBtn;

    public int UserId { get; protected set; }
    public long FightRecordId { get; protected set; }

    public void Init()
    {
        addFriendBtn.interactable = true;
        reportCheaterBtn.interactable = true;
        FriendManager.Instance.OnAddFriend += OnAddFriendRsp;
        PlayerController.Instance.OnComplain += OnComplainRsp;
    }

    public void UnInit()
    {
        PlayerController.Instance.OnComplain -= OnComplainRsp;
        FriendManager.Instance.OnAddFriend -= OnAddFriendRsp;
    }

    public void OnClickAddFriend()
    {
        HintUtility.ShowHintAtErrorCode(FriendManager.Instance.AddFriend(UserId));
    }

    public void OnClickReportCheater()
    {
        // The fight record id is passed to the complaint view as its remark.
        var view = (UIViewManager.ShowView(UIComplainView.VIEW_NAME) as UIComplainView);
        view.m_UserId = this.UserId;
        view.SetPlayerInvisibleRemark(this.FightRecordId.ToString());
    }

    /// <summary>
    /// Replies reach every subscribed row, so success is checked against this row's user. A failure
    /// shows a hint whatever the user.
    /// </summary>
    private void OnAddFriendRsp(FriendManager friendManager, int code, Friend friend)
    {
        if(code == ErrorCodes.OK)
        {
            if (UserId == friend.FriendId)
            {
                addFriendBtn.interactable = false;
            }
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(code);
        }
    }

    /// <summary>
    /// Failed complaints are not reported here.
    /// </summary>
    private void OnComplainRsp(PlayerController playerController, int code, ComplainReason reason, int targetId)
    {
        if(code == ErrorCodes.OK)
        {
            if(UserId == targetId)
            {
                reportCheaterBtn.interactable = false;
            }
        }
    }
}
