/*
 * Boots the client on Start and then steers it through network, login, role, lobby, room, fight
 * and match events. Start applies the saved quality level and brings up pooling, the UI manager,
 * music, text and chat channels. It subscribes handlers and connects last. From there the flow is
 * event-driven: connecting leads to login, login to an optional real-name check and entering the
 * game, and entering the game to role creation or the lobby. Most handlers hide the Waiting
 * indicator, then either open a view on success or show a hint for the error code. OnDestroy
 * removes every subscription Start adds.
 */
using AppCore;
using AppCore.Controllers;
using Models;
using Network;
using UnityEngine;

public class Main : MonoBehaviour
{
    [SerializeField] private TextAsset _firstNames;
    [SerializeField] private TextAsset _lastNames;

    private void Start()
    {
        Application.wantsToQuit += OnWantToQuit;
        // CustomConfig must be initialised before CustomConfig.QualityLevel is read on the next
        // line; later changes arrive through OnQualityLevelChanged instead.
        CustomConfig.Instance.Init();
        // The true argument asks Unity to apply expensive quality changes as well, such as
        // anti-aliasing, rather than deferring them.
        QualitySettings.SetQualityLevel(CustomConfig.QualityLevel,true);
        CustomConfig.OnQualityLevelChangedEvent += OnQualityLevelChanged;

        GameObjectPool.Init();
        UIViewManager.GetInstance().Init();
        GameMusic.GetInstance().Play("Art/Music/bg");
        Language.Init();
        ChatController.Instance.Init();
        ChatController.Instance.RegisterChannelReceiver(new WorldChatChannel().Init());
        ChatController.Instance.RegisterChannelReceiver(new PrivateChatChannel().Init());
        ChatController.Instance.RegisterChannelReceiver(new RoomChatChannel().Init());

        // Every handler is attached before ConnectTo at the end of Start, so no connection, login
        // or room result can arrive before its handler is in place.
        NetClientServiceManager.Instance.OnConnected += OnConnected;
        NetClientServiceManager.Instance.OnDisconnected += OnDisconnected;
        AuthController.Instance.OnLogin += OnLoginEvent;
        AuthController.Instance.OnAuthenticateRealName += OnAuthenticateRealName;
        AuthController.Instance.OnAntiAddictionWarning += OnAntiAddictionWarning;
        PlayerController.Instance.OnCreateRole += OnCreateRole;
        PlayerController.Instance.OnEnterGame += OnEnterGame;
        
        
        RoomManager.Instance.OnAddRoom += OnAddRoom;
        RoomManager.Instance.OnRestoreRoom += OnRestoreRoom;
        RoomManager.Instance.OnNotifyInvitedBy += OnNotifyInvitedBy;
        RoomManager.Instance.OnNotifyRejectedInviteBy += OnNotifyRejectedInviteBy;
        RoomManager.Instance.OnJoinRoom += OnJoinRoom;
        RoomManager.Instance.OnInvite += OnInvite;
        
        FightManager.Instance.OnStartFight += OnStartFight;
        FightManager.Instance.OnNotifyStartFight += OnNotifyStartFight;
        FightManager.Instance.OnReturnFight += OnReturnFight;
        
        FriendManager.Instance.OnAddFriend += OnAddFriend;
        
        FightMatchManager.Instance.OnStartMatch += OnStartMatch;
        FightMatchManager.Instance.OnStartQuickMatch += OnStartQuickMatch;
        FightMatchManager.Instance.OnNotifyStartMatch += OnNotifyStartMatch;
        
        PlayerController.Instance.OnReceiveWorldNotification += OnReceiveWorldNotification;
        PlayerSettings.Instance.Init();
        ConnectTo();
    }

    private void OnNotifyRejectedInviteBy(RoomManager manager, RoomRejectInviteInfo info)
    {
        // The rejecting player's nickname is filled into the localized format string.
        HintUtility.ShowHint(string.Format(Language.RejectJoinRoom, info.NickName));
    }

    /// <summary>
    /// The view opened under this name is used through an as-cast whose result is called directly,
    /// so it must be a UIGameNoticeShowView.
    /// </summary>
    private void OnReceiveWorldNotification(PlayerController controller, WorldNotificationType type, string content,
        System.DateTime addTime)
    {
        (UIViewManager.ShowView("UISystemBroadcastView") as UIGameNoticeShowView)
            .OnNotice(type, content);
    }

    /// <summary>
    /// Success here means the friend request was sent, so the hint says so instead of opening any
    /// view.
    /// </summary>
    private void OnAddFriend(FriendManager manager, int errorCode, Friend friend)
    {
        Waiting.Hide();
        if (errorCode == ErrorCodes.OK)
        {
            HintUtility.ShowHint(Language.AddFriendReqSent);
            return;
        }
        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    private void OnAddRoom(RoomManager manager, int error)
    {
        Waiting.Hide();
        if (error == ErrorCodes.OK)
        {
            UIViewManager.ShowView("UIRoomView");
            return;
        }
        
        HintUtility.ShowHintAtErrorCode(error);
    }

    /// <summary>
    /// Success from OnStartMatch or OnStartQuickMatch opens no view; the matching view only opens
    /// when this notification arrives.
    /// </summary>
    private void OnNotifyStartMatch(FightMatchManager obj)
    {
        Waiting.Hide();
        UIViewManager.ShowView("UIMatchingView");
    }

    private void OnStartQuickMatch(FightMatchManager arg1, int Code)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
    }

    private void OnStartMatch(FightMatchManager arg1, int Code)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
    }

    /// <summary>
    /// The unsubscriptions mirror Start, so a destroyed Main leaves no handlers on the long-lived
    /// singletons.
    /// </summary>
    private void OnDestroy()
    {
        PlayerSettings.Instance.UnInit();
        FightManager.Instance.OnReturnFight -= OnReturnFight;
        FightManager.Instance.OnNotifyStartFight -= OnNotifyStartFight;
        FightManager.Instance.OnStartFight -= OnStartFight;
        FriendManager.Instance.OnAddFriend -= OnAddFriend;
        
        RoomManager.Instance.OnJoinRoom -= OnJoinRoom;
        RoomManager.Instance.OnAddRoom -= OnAddRoom;
        RoomManager.Instance.OnNotifyInvitedBy -= OnNotifyInvitedBy;
        RoomManager.Instance.OnInvite -= OnInvite;
        RoomManager.Instance.OnRestoreRoom -= OnRestoreRoom;
        RoomManager.Instance.OnNotifyRejectedInviteBy -= OnNotifyRejectedInviteBy;
        
        
        PlayerController.Instance.OnEnterGame -= OnEnterGame;
        PlayerController.Instance.OnCreateRole -= OnCreateRole;
        
        AuthController.Instance.OnLogin -= OnLoginEvent;
        AuthController.Instance.OnAuthenticateRealName -= OnAuthenticateRealName;
        AuthController.Instance.OnAntiAddictionWarning -= OnAntiAddictionWarning;
        
        NetClientServiceManager.Instance.OnDisconnected -= OnDisconnected;
        NetClientServiceManager.Instance.OnConnected -= OnConnected;
        CustomConfig.OnQualityLevelChangedEvent -= OnQualityLevelChanged;
        
        FightMatchManager.Instance.OnStartMatch -= OnStartMatch;
        FightMatchManager.Instance.OnStartQuickMatch -= OnStartQuickMatch;
        FightMatchManager.Instance.OnNotifyStartMatch -= OnNotifyStartMatch;
        PlayerController.Instance.OnReceiveWorldNotification -= OnReceiveWorldNotification;
        
        ChatController.Instance.UnInit();
        CustomConfig.Instance.UnInit();
        
        // This removal also runs when OnWantToQuit has already detached itself; removing a
        // delegate that is no longer attached has no effect.
        Application.wantsToQuit -= OnWantToQuit;
    }

    private void OnInvite(RoomManager roomManager, int errorCode)
    {
        Waiting.Hide();
        if (errorCode == ErrorCodes.OK)
        {
            HintUtility.ShowHint(Language.HasInvitedJoinRoom);
        }
        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    private void OnNotifyStartFight(FightManager obj)
    {
        UIViewManager.ShowView("LineFightView");
    }

    /// <summary>
    /// The bool parameter lets this method serve as the dialog callback in OnDisconnected. Waiting
    /// stays visible until OnConnected or OnDisconnected hides it.
    /// </summary>
    private void ConnectTo(bool confirm = true)
    {
        Waiting.Show();
        NetClientServiceManager.Instance.Connect(LiveController.Instance.AgentUrl);
    }

    private void OnConnected(NetClientServiceManager service)
    {
        Waiting.Hide();
        
        // A saved account logs in silently. Otherwise the player picks an account in the login
        // view, and either way the result comes back through OnLoginEvent.
        if (Login.CanLoginWithLastAccount())
        {
            Login.LoginWithLastAccount();
        }
        else
        {
             UIViewManager.ShowView("UILoginView");
        }
    }

    private void OnDisconnected(NetClientServiceManager service)
    {
        // Every open view is hidden so nothing from the lost session stays on screen under the
        // reconnect dialog.
        UIViewManager.HidAllView();
        Waiting.Hide();
        // The agent URL is switched before the dialog, so the retry through ConnectTo reads
        // whatever AgentUrl holds after the switch.
        LiveController.Instance.SwitchAgentUrl();
        ConfirmDialogView.Confirm(Language.NetworkDisconnected,ConnectTo,false);
    }

    /// <summary>
    /// Success with real-name checks off enters the game at once. With them on, a player who has
    /// passed enters the game. A quiet platform instead tries authentication with empty name and id
    /// and shows the resulting code, and any other platform opens the real-name view.
    /// </summary>
    private void OnLoginEvent(AuthController controller, int error)
    {
        Waiting.Hide();
        if (error == ErrorCodes.OK)
        {
            if (LiveController.Instance.ClientConfig.EnabledAuthenticateRealName)
            {
                if (AuthController.Instance.IsRealName)
                {
                    EnterGame();
                    return;
                }

                var platform = PlatformManager.Instance.CurrentPlatform;
                if (platform.IsQuietAuthenticateRealName)
                {
                    error = platform.AuthenticateRealName("", "");
                    HintUtility.ShowHintAtErrorCode(error);
                    return;
                }
                ShowAuthenticateRealNameView();
                return;
            }
            EnterGame();
            return;
        }

        // The two anti-addiction codes get the hint view, with remaining time shown only for the
        // expired case; any other failure gets a plain error hint.
        if (error == EC.InUnderageCannotLoginTimeRanges)
        {
            ShowAntiAddictionHintView(Language.InUnderageCannotLoginTimeRanges, false);
        }else if (error == EC.AntiAddictionExpired)
        {
            ShowAntiAddictionHintView(Language.AntiAddictionExpired, true);
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(error);
        }
        // After a failure, a third-party platform with a saved account retries login
        // automatically; otherwise the login view is shown.
        if (PlatformManager.Instance.CurrentPlatform.IsThirdLogin && Login.CanLoginWithLastAccount())
        {
            Login.LoginWithLastAccount();
            return;
        }
        UIViewManager.ShowView("UILoginView");
    }

    /// <summary>
    /// Only a successful real-name result continues to EnterGame; failures leave the current view
    /// as is.
    /// </summary>
    private void OnAuthenticateRealName(AuthController sender, int errorCode, string message)
    {
        if (errorCode == ErrorCodes.OK)
        {
            EnterGame();
        }
    }

    private void OnAntiAddictionWarning(AuthController sender, AntiAddictionWarningReason reason)
    {
        switch (reason)
        {
            // The time-range and expiry warnings disconnect once their hint view is closed, while
            // the ahead-time warning only informs and keeps the session.
            case AntiAddictionWarningReason.InUnderageCannotLoginTimeRanges:
                ShowAntiAddictionHintView(Language.InUnderageCannotLoginTimeRanges, false, () =>
                {
                    NetClientServiceManager.Instance.Disconnect();
                });
                break;
            case AntiAddictionWarningReason.AheadTime:
                ShowAntiAddictionHintView(Language.AntiAddictionAheadTime, true);
                break;
            case AntiAddictionWarningReason.Expired:
                ShowAntiAddictionHintView(Language.AntiAddictionExpired, true, () =>
                {
                    NetClientServiceManager.Instance.Disconnect();
                });
                break;
        }
    }

    /// <summary>
    /// A successful enter with no player means the account has no role yet. One is created under a
    /// random name, and OnCreateRole then leads to the lobby.
    /// </summary>
    private void OnEnterGame(PlayerController controller, int error)
    {
        if (error == ErrorCodes.OK)
        {
            if (PlayerManager.Instance.MyPlayer == null)
            {
                 var randomRoleName = NameLibrary.Instance.RandName();
                 error = PlayerController.Instance.CreateRole(randomRoleName);
                 HintUtility.ShowHintAtErrorCode(error);
                 return;
            }
            EnterLobby();
            // Room and fight restoration are requested after the lobby is shown. Their results
            // open the room or fight view through OnRestoreRoom and OnReturnFight.
            HintUtility.ShowHintAtErrorCode(RoomManager.Instance.RestoreRoom());
            HintUtility.ShowHintAtErrorCode(FightManager.Instance.ReturnFight());
            return;
        }
        HintUtility.ShowHintAtErrorCode(error);
    }

    private void EnterGame()
    {
        HintUtility.ShowHintAtErrorCode(PlayerController.Instance.EnterGame("Game1"));
    }

    /// <summary>
    /// Both a returning player (OnEnterGame) and a newly created role (OnCreateRole) reach the
    /// lobby through here.
    /// </summary>
    private void EnterLobby()
    {
        UIViewManager.HidView("UILoginView");
        UIViewManager.ShowView("UILobbyView");
        ShowGameNoticView();
        
        // Non-adult players get a hint with their remaining play time when anti-addiction is
        // enabled in the client config.
        if(LiveController.Instance.ClientConfig.EnabledAntiAddiction && !AuthController.Instance.IsAdult)
        {
            ShowAntiAddictionHintView(Language.AntiAddictionTime, true);
        }
        GVoice.GetInstance().Init(PlayerManager.MyUserId);
    }

    private void ShowAuthenticateRealNameView()
    {
        UIViewManager.ShowView("UIAuthenticateRealNameView");
    }

    private void ShowAntiAddictionHintView(string description, bool visibleRemainingTime, System.Action closed = null)
    {
        
        UIAntiAddictionHintView.Confirm(description, visibleRemainingTime, closed);
    }

    private void ShowGameNoticView()
    {
        // The OR short-circuits, so CheckShowGameNotice is not called when the config forces the
        // notice to always show.
        if(LiveController.Instance.ClientConfig.IsAlwaysShowGameNotice || LiveController.Instance.CheckShowGameNotice())
        {
            UIViewManager.ShowView("UINoticeBoardView");
    
        }
    }

    private void OnCreateRole(PlayerController controller, int code)
    {
        if (code == ErrorCodes.OK)
        {
            EnterLobby();
            return;
        }

        HintUtility.ShowHintAtErrorCode(code);
    }

    private void OnRestoreRoom(RoomManager manager, int code)
    {
        if (code == ErrorCodes.OK)
        {
            UIViewManager.ShowView("UIRoomView");
        }
    }

    private void OnNotifyInvitedBy(RoomManager roomManager, RoomInviteInfo roomInviteInfo)
    {
        // Accepting sends a join request and shows Waiting until OnJoinRoom hides it; a join that
        // fails immediately gets a hint instead. Declining sends a rejection for that room to the
        // inviting user.
        ConfirmDialogView.Confirm(string.Format(Language.RecvRoomInviteRequest, roomInviteInfo.NickName), (ok) =>
        {
            if (ok)
            {
                var errorCode = RoomManager.Instance.JoinRoom(roomInviteInfo.RoomId, roomInviteInfo.Union);
                if (errorCode == ErrorCodes.OK)
                {
                    Waiting.Show();
                    return;
                }
                HintUtility.ShowHintAtErrorCode(errorCode);
                return;
            }
            RoomManager.Instance.RejectInvite(roomInviteInfo.UserId, roomInviteInfo.RoomId);
        }, true, Language.Accept, Language.Reject);
    }

    private void OnJoinRoom(RoomManager roomManager, int errorCode)
    {
        Waiting.Hide();
        if (errorCode == ErrorCodes.OK)
        {
            UIViewManager.ShowView("UIRoomView");
            return;
        }
        
        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    private void OnReturnFight(FightManager fightManager, int code)
    {
        // Only success opens the fight view; OnEnterGame already shows a hint for the code
        // returned by ReturnFight itself.
        if (code == ErrorCodes.OK)
        {
            UIViewManager.ShowView("LineFightView");
        }
    }

    /// <summary>
    /// The fight view opens from OnNotifyStartFight, so this handler only reports the error code.
    /// </summary>
    private void OnStartFight(FightManager fightManager, int errorCode, string mapName)
    {
        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    private void OnQualityLevelChanged( int level)
    {
        QualitySettings.SetQualityLevel(level,true);
    }

    private void OnApplicationPause(bool pause)
    {
    }

    /// <summary>
    /// Returning false cancels this quit request and shows a confirmation instead. Once confirmed,
    /// the handler detaches itself before calling Application.Quit, since Quit raises wantsToQuit
    /// again and would otherwise be cancelled once more.
    /// </summary>
    private bool OnWantToQuit ()
    {
        ConfirmDialogView.Confirm(Language.ExitAppHint, ok =>
        {
            if(ok)
            {
                Application.wantsToQuit -= OnWantToQuit;
                Application.Quit();
            }
        } ,
        true);
        
        return false;
    }
}
