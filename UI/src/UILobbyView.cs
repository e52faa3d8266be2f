/*
 * Lobby screen that opens other views from its buttons and keeps three badge images (private chat,
 * friend requests, unread mail) in step with their counts. DoInit hooks the head icon click and
 * subscribes to the Player chat channel and two count watchers, applying each current count at
 * once so the badges are right before any change event arrives. OnDestroy removes those
 * subscriptions and calls UnInit on both watchers before running the base teardown. Each time the
 * view opens, DoOpenStart shows the QQ group button only when the client config holds a non-empty
 * join URL.
 */
using AppCore;
using DG.Tweening;
using Models;
using UnityEngine;
using UnityEngine.UI;


public class UILobbyView : UIBaseView
{
    public const string VIEW_NAME = "UILobbyView";

    /// <summary>
    /// Each badge image is enabled while its count is above zero and disabled at zero; the three
    /// count handlers at the end of the class set them.
    /// </summary>
    [SerializeField] Image mailBtnHint;
    [SerializeField] Image privateChatHint;
    [SerializeField] Image friendBtnHint;
    /// <summary>
    /// DoInit calls Init on each watcher before reading its count or subscribing, and OnDestroy
    /// unsubscribes before calling UnInit.
    /// </summary>
    [SerializeField] RecvAddFriendReqCountWatcher recvAddFriendReqCountWatcher;
    [SerializeField] UnreadMailCountWatcher unreadMailCountWatcher;
    [SerializeField] HeadIcon _headIcon;
    [SerializeField] private Button _btnQQ;

    public void OnClickBtnShare()
    {
        UIViewManager.ShowView("UIShareView");
    }

    public void OnClickChat()
    {
        var view = UIViewManager.ShowView(UIChatView.VIEW_NAME) as UIChatView;
        // The world chat type is opened with 0 as the second argument; UIPlayerInfoView passes a
        // user id here for the friend chat type.
        view.SetType(UIChatView.ChatViewType.cvtWorld, 0);
    }

    protected override void DoInit()
    {
        _headIcon.SetIsSelf(true);
        _headIcon.OnClickEvent += OnPlayerHeadIconClickEvent;

        // 个人聊天提示小红点关联
        var privateChatChannel = (PrivateChatChannel)Common.Singleton<ChatController>.Instance.GetChatChannel(ChatType.Player);
        // The cast assumes the Player channel is a PrivateChatChannel; any other channel type
        // throws here.
        privateChatChannel.OnUnreadMsgCountChanged += OnUnreadMsgCountChanged;
        // Applies the current unread count now so the badge is correct without waiting for a
        // change event.
        OnUnreadMsgCountChanged(privateChatChannel.UnreadMsgCount);
        
        // 好友系统小红点关联
        recvAddFriendReqCountWatcher.Init();
        // Same pattern as the chat badge: seed the badge from the current count, then react to
        // later changes.
        OnNotifyRecvFriendAddReqCountChanged(recvAddFriendReqCountWatcher.RecvAddFriendReqCount);
        recvAddFriendReqCountWatcher.OnRecvAddFriendReqCountChanged += OnNotifyRecvFriendAddReqCountChanged;
        
        // 邮件系统小红点关联
        unreadMailCountWatcher.Init();
        OnUnreadMailCountChanged(unreadMailCountWatcher.UnreadMailCount);
        unreadMailCountWatcher.OnUnreadMailCountChanged += OnUnreadMailCountChanged;
    }

    protected override void OnDestroy()
    {
        unreadMailCountWatcher.OnUnreadMailCountChanged -= OnUnreadMailCountChanged;
        unreadMailCountWatcher.UnInit();
        recvAddFriendReqCountWatcher.OnRecvAddFriendReqCountChanged -= OnNotifyRecvFriendAddReqCountChanged;
        recvAddFriendReqCountWatcher.UnInit();
        // The channel is fetched again here rather than kept in a field; a null result skips the
        // unsubscribe, while a channel of another type makes the cast throw.
        var privateChatChannel = (PrivateChatChannel)Common.Singleton<ChatController>.Instance.GetChatChannel(ChatType.Player);
        if (privateChatChannel != null)
        {
            privateChatChannel.OnUnreadMsgCountChanged -= OnUnreadMsgCountChanged;
        }
        _headIcon.OnClickEvent -= OnPlayerHeadIconClickEvent;
        
        // The base teardown runs only after every subscription made in DoInit has been removed.
        base.OnDestroy();
    }
    
    public void OnClickCoin()
    {
        // Coin, diamond and shop buttons open no view; each shows the same in-development hint.
        HintUtility.ShowHint(Language.InTheDeveloping);
    }

    public void OnClickDiamond()
    {
        HintUtility.ShowHint(Language.InTheDeveloping);
    }

    public void OnClickGrow()
    {
        UIViewManager.ShowView("UIGrowView");
    }

    public void OnClickRank()
    {
        UIViewManager.ShowView("UIRankView");
    }

    void OnPlayerHeadIconClickEvent(HeadIcon headIcon)
    {
        var view = UIViewManager.ShowView("UIPlayerSpaceView") as UIPlayerSpaceView;
        // The head icon is marked as the local player's in DoInit, so this opens the player space
        // for the local user id.
        view.RefreshInfo(PlayerManager.MyUserId);
    }
    
    void OnModifyNickName(AppCore.Controllers.PlayerController playerController, int code)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(code);
    }

    public void OnClickFastEnterFight()
    {
        // Unlike the as casts elsewhere in this file, this direct cast throws InvalidCastException
        // if ShowView returns a different view type.
        var view = (CompetitionModeSettleView)UIViewManager.ShowView("CompetitionModeSettleView");
        view.SetData(true, 750, -300);
    }

    public void OnClickMail()
    {
        // The mail button opens the notice board view.
        UIViewManager.ShowView("UINoticeBoardView");
    }

    public void OnClickSetting()
    {
        UIViewManager.ShowView(UISettingView.VIEW_NAME);
    }

    public void OnClickShop()
    {
        HintUtility.ShowHint(Language.InTheDeveloping);
    }

    public void OnClickFriend()
    {
        // The friend button toggles: a second click hides the friend view that the first click
        // showed.
        if (UIViewManager.ViewIsShow("UIFriendView"))
            UIViewManager.HidView("UIFriendView");
        else
            UIViewManager.ShowView("UIFriendView");
    }
    
    public void OnClickBoard()
    {
        UIViewManager.ShowView("UILoginAwardView");
    }
    
    public void OnClickExitApp()
    {
        ConfirmDialogView.Confirm(Language.ExitAppHint, confirm =>
        {
            // Quit runs only when the player confirms; in the Unity Editor Application.Quit has no
            // effect.
            if (confirm)
            {
                Application.Quit();
            }
        });
    }

    public void OnClickFight()
    {
        UIViewManager.ShowView(UIChooseFightModeView.VIEW_NAME);
    }

    private void OnNotifyRecvFriendAddReqCountChanged(int count)
    {
        friendBtnHint.enabled = count > 0;
    }
    
    private void OnUnreadMsgCountChanged(int count)
    {
        privateChatHint.enabled = count > 0;
    }

    private void OnUnreadMailCountChanged(int count)
    {
        mailBtnHint.enabled = count > 0;
    }

    public void OnClickQQ()
    {
        // Opens the configured URL; DoOpenStart hides this button whenever that URL is null or
        // empty.
        Application.OpenURL(AppCore.LiveController.Instance.ClientConfig.JoinQQGroupUrl);
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        // Visibility is recomputed on every open, so the button follows the config value current
        // at that time.
        Misc.SetActive(_btnQQ.gameObject, !string.IsNullOrEmpty(AppCore.LiveController.Instance.ClientConfig.JoinQQGroupUrl));
    }
}
