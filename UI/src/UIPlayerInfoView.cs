/*
 * Shows another player's profile and drives the friend, block, chat, complaint and home actions
 * for that player. Refresh stores the user id and requests the info; OnGetPlayerInfo caches the
 * returned PlayerInfo and draws it through RefreshUI. The friend event handlers redraw from that
 * cached info when the event concerns the shown user. Player, friend and block events are
 * subscribed at open start and unsubscribed at close start. Requests follow one pattern: an OK
 * return shows a waiting indicator, and the matching result handler hides it and reports the code.
 */
using Common;
using Models;
using AppCore.Controllers;
using Live;
using UnityEngine;
using UnityEngine.UI;
using AppCore;

public class UIPlayerInfoView : UIBaseView
{
    public const string VIEW_NAME = "UIPlayerInfoView";
    public HeadIcon m_HeadIcon;
    public Text m_labNickName;
    public Text m_labDivsion;
    public Text m_labScoreLevel;
    public Text m_labAge;
    public Text m_labLocation;
    public Text m_labMemo;
    public Button m_btnAddFriend;
    public Toggle m_togMale;
    public Text m_labOnline;
    public Button m_btnChat;
    public Toggle m_togBlock;
    

    /// <summary>
    /// Set by Refresh and used as the target of every action on this view.
    /// </summary>
    int m_UserId;
    bool bRefreshing;

    /// <summary>
    /// Cached by OnGetPlayerInfo on success; the friend and block handlers redraw from it rather
    /// than fetching again.
    /// </summary>
    PlayerInfo m_PlayerInfo;

    public void Refresh(int UserId)
    {
        m_UserId = UserId; 
        var errCode = PlayerController.Instance.GetPlayerInfo(UserId);
        // The code is reported immediately, including OK, before the info result arrives.
        HintUtility.ShowHintAtErrorCode(errCode);
        if (errCode == ErrorCodes.OK)
        {
            Waiting.Show();
        }
    }

    /// <summary>
    /// Programmatic isOn changes raise this event too. bRefreshing guards against sending a request while
    /// RefreshUI syncs the toggle.
    /// </summary>
    public void OnClickTogBlock(bool Value)
    {
        if (bRefreshing)
        {
            return;
        }
        
        int Code = 0;

        // A toggle turned on adds this user to the block list, and one turned off removes the
        // user.
        if (Value)
        {
            Code = BlockManager.Instance.AddBlock(m_UserId);
        }
        else
        {
            Code = BlockManager.Instance.RemoveBlock(m_UserId);
        }
        
        if (Code == ErrorCodes.OK)
        {
            Waiting.Show();
        }
        
        HintUtility.ShowHintAtErrorCode(Code);
    }
    
    

    public void OnClickComplain()
    {
        var view = UIViewManager.ShowView("UIComplainView") as UIComplainView;
        // The target id is passed by setting a public field on the view that was just shown.
        view.m_UserId = m_UserId;
    }
    
    public void OnClickChat()
    {
        // This view closes first, then chat opens in friend mode aimed at this user.
        Close();
        var view = UIViewManager.ShowView(UIChatView.VIEW_NAME) as UIChatView;
        view.SetType(UIChatView.ChatViewType.cvtFriend, m_UserId);
    }

    public void OnClickHome()
    {
        Close();
        var view = UIViewManager.ShowView("UIPlayerSpaceView") as UIPlayerSpaceView;
        view.RefreshInfo(m_UserId);
    }

    void OnAcceptAddFriend(FriendManager manager, int errorCode, Friend friend)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(errorCode);
        if (errorCode == ErrorCodes.OK)
        {
            // The hint is shown for any accept result, but only an accept for the shown user
            // redraws the view.
            if (friend.FriendId == m_UserId)
            {
                RefreshUI(m_PlayerInfo);
            }
        }
    }

    /// <summary>
    /// One button does three things depending on state: no entry sends a request, ExpectAdd accepts,
    /// and Normal asks, then removes. Other states do nothing.
    /// </summary>
    public void OnClickAddFriend()
    {
        if (FriendManager.Instance.Friends.ContainsKey(m_UserId))
        {
            Friend friend = FriendManager.Instance.Friends[m_UserId];
            // ExpectAdd means the other player has asked; this accepts the request and waits for
            // OnAcceptAddFriend.
            if (friend.State == FriendState.ExpectAdd)
            {
                // 接受
                var code = FriendManager.Instance.AcceptAddFriend(m_UserId);
                if (code == ErrorCodes.OK)
                {
                    Waiting.Show();
                }
                HintUtility.ShowHintAtErrorCode(code);
            }
            // A Normal friend is removed only after the player confirms a dialog that names the
            // friend; OnRemoveFriend redraws on success.
            if (friend.State == FriendState.Normal)
            {
                ConfirmDialogView.Confirm(string.Format(Language.DeleteFriendHint, friend.Info.NickName), delegate (bool ok)
                {
                    if (ok)
                    {
                        var code = FriendManager.Instance.RemoveFriend(m_UserId);
                        if (code == ErrorCodes.OK)
                        {
                            Waiting.Show();
                        }

                        HintUtility.ShowHintAtErrorCode(code);
                    }
                }, true, Language.Confirm, Language.Cancel);
            }
        }
        else
        {
            // With no friend entry for this user, a new add request is sent.
            var code = FriendManager.Instance.AddFriend(m_UserId);
            if (code == ErrorCodes.OK)
            {
                Waiting.Show();
            }

            HintUtility.ShowHintAtErrorCode(code);
        }
    }

    protected override void DoOpenStart()
    {
        PlayerController.Instance.OnGetPlayerInfo += OnGetPlayerInfo;
        FriendManager.Instance.OnAcceptAddFriend += OnAcceptAddFriend;
        BlockManager.Instance.OnAddBlock += OnAddBlock;
        BlockManager.Instance.OnRemoveBlock += OnRemoveBlock;
        FriendManager.Instance.OnRemoveFriend += OnRemoveFriend;
        FriendManager.Instance.OnNotifyFriendAddedBy += OnNotifyFriendAddedBy;
        FriendManager.Instance.OnNotifyFriendRemovedBy += OnNotifyFriendRemovedBy;
        base.DoOpenStart();
    }

    protected override void DoCloseStart()
    {
        PlayerController.Instance.OnGetPlayerInfo -= OnGetPlayerInfo;
        FriendManager.Instance.OnAcceptAddFriend -= OnAcceptAddFriend;
        BlockManager.Instance.OnAddBlock -= OnAddBlock;
        BlockManager.Instance.OnRemoveBlock -= OnRemoveBlock;
        FriendManager.Instance.OnRemoveFriend -= OnRemoveFriend;
        FriendManager.Instance.OnNotifyFriendAddedBy -= OnNotifyFriendAddedBy;
        FriendManager.Instance.OnNotifyFriendRemovedBy -= OnNotifyFriendRemovedBy;
        base.DoCloseStart();
    }

    void OnNotifyFriendRemovedBy(FriendManager arg1, Friend friend)
    {
        if (friend.FriendId == m_UserId)
        {
            RefreshUI(m_PlayerInfo);
        }
    }

    void OnNotifyFriendAddedBy(FriendManager arg1, Friend friend)
    {
        if (friend.FriendId == m_UserId)
        {
            RefreshUI(m_PlayerInfo);
        }
    }

    void OnRemoveFriend(FriendManager arg1, int Code, Friend arg3)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == ErrorCodes.OK)
        {
            RefreshUI(m_PlayerInfo);
        }
    }

    void RefreshUI(PlayerInfo Info)
    {
        m_HeadIcon.SetIsSelf(false);
        m_HeadIcon.Refresh(Info.HeadIcon);
        m_labNickName.text = Info.NickName;
        // Division and score level names come from lookups keyed by the player's division
        // experience and score.
        m_labDivsion.text = DivisionManager.Instance.GetItem(Info.DivisionExp).Name;
        m_labScoreLevel.text = ScoreManager.Instance.GetItem(Info.Score).Name;
        // The single toggle is on for Male and off for every other value.
        m_togMale.isOn = (Info.Sex == Sex.Male) ? true : false;
        m_labAge.text = Info.Age.ToString();
        m_labLocation.text = Info.City;
        m_labMemo.text = Info.Signature;
        m_labOnline.text = Info.IsOnline ? Language.Online : Language.Offline;

        // The chat button is hidden by default, shown only for a Normal friend, and hidden again
        // if the player is offline; an offline Normal friend gets no chat button.
        Misc.SetActive(m_btnChat.gameObject, false);
        
        if (FriendManager.Instance.Friends.ContainsKey(Info.UserId))
        {
            Friend friend = FriendManager.Instance.Friends[Info.UserId];
            // ExpectAdd shows the accept label and Normal the delete label; any other state leaves
            // the label as it was.
            Text label = m_btnAddFriend.GetComponentInChildren<Text>();
            if (friend.State == FriendState.ExpectAdd)
            {
                label.text = Language.AcceptFriend;
            }
            else if (friend.State == FriendState.Normal)
            {
                label.text = Language.DeleteFriend;
                Misc.SetActive(m_btnChat.gameObject, true);
            }   
        }
        else
        {
            m_btnAddFriend.GetComponentInChildren<Text>().text = Language.AddFriend;
        }

        if (!Info.IsOnline)
        {
            Misc.SetActive(m_btnChat.gameObject, false);
        }
        
        // The toggle is set with bRefreshing raised so OnClickTogBlock ignores the change and sends no
        // block request.
        bRefreshing = true;
        m_togBlock.isOn = BlockManager.Instance.Blocks.ContainsKey(Info.UserId);
        bRefreshing = false;
    }

    void OnGetPlayerInfo(PlayerController arg1, int Code, PlayerInfo Info)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == ErrorCodes.OK)
        {
            // Cached so that later friend and block events can redraw without a new request.
            m_PlayerInfo = Info;
            RefreshUI(Info);
        }
    }

    private void OnRemoveBlock(BlockManager BM, int code, Block B)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(code);
        // The toggle is reset from the block list, whether the call succeeded or failed. bRefreshing is
        // not set here, so this change also reaches OnClickTogBlock.
        m_togBlock.isOn = BlockManager.Instance.Blocks.ContainsKey(m_UserId);
    }

    private void OnAddBlock(BlockManager BM, int code, Block B)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(code);
        // As with removal, the toggle is reset from the block list on success or failure, without
        // raising bRefreshing.
        m_togBlock.isOn = BlockManager.Instance.Blocks.ContainsKey(m_UserId);
    }
}
