using UnityEngine.UI;
using UnityEngine;
using System;

[RequireComponent(typeof( Toggle ))]
public class ChatFriendItem : MonoBehaviour 
{
    public const string RES_PATH = "Views/Items/ChatFriendItem";
    
    [SerializeField]
    private Toggle toggle;

    [SerializeField]
    private PlayerHeadIcon headIcon;

    [SerializeField]
    private SexToggle sex;

    [SerializeField]
    private Text nickname;

    [SerializeField]
    private Text latestChat;

    [SerializeField]
    private Image newMessageHint;

    [SerializeField]
    private PlayerInfoObserver playerInfoObserver;
    
    public Models.Friend Friend { get; private set; }
    
    public PrivateChatChannel.FriendSession FriendSession { get; private set; }

    public event Action<ChatFriendItem, bool> OnClickEvent;

    public Toggle Toggle
    {
        get
        {
            return toggle;
        }
    }

    public void Init(Models.Friend friend)
    {
        toggle.isOn = false;        
        Friend = friend;
        headIcon.SetPlayerHeadIcon(friend.FriendId, friend.Info.HeadIcon, true);
        nickname.text = friend.Info.NickName;

        // Assumes the Private channel is registered and is a PrivateChatChannel, or the cast and
        // the GetSession call fail.
        PrivateChatChannel chatChannel = ( PrivateChatChannel )ChatController.Instance.GetChatChannel(Models.ChatType.Player );
        FriendSession = chatChannel.GetSession(friend.FriendId);
        FriendSession.OnRecvMessageEvent += Session_OnRecvMessageEvent;
        FriendSession.OnUnreadMsgCountChangedEvent += FriendSession_OnUnreadMsgCountChangedEvent;
        // Called once so the hint matches the unread count before any event arrives.
        FriendSession_OnUnreadMsgCountChangedEvent(FriendSession.UnreadMsgCount);

        // With no message yet, placeholder text is shown.
        if( FriendSession.LatestMessage != null )
        {
            Session_OnRecvMessageEvent(FriendSession.LatestMessage);
        }
        else
        {
            latestChat.text = Language.NoChatMsg;
        }

        // The listener is added after isOn is set to false, so resetting does not raise
        // OnClickEvent.
        toggle.onValueChanged.AddListener(OnClick);
        playerInfoObserver.StartObserve( friend );
    }

    private void FriendSession_OnUnreadMsgCountChangedEvent(int unread)
    {
        newMessageHint.enabled = unread > 0;
    }

    /// <summary>
    /// Undoes every subscription made in Init; call it before reusing or destroying the item.
    /// </summary>
    public void UnInit()
    {
        playerInfoObserver.StopObserve( );
        toggle.onValueChanged.RemoveListener(OnClick);
        FriendSession.OnRecvMessageEvent -= Session_OnRecvMessageEvent;
        FriendSession.OnUnreadMsgCountChangedEvent -= FriendSession_OnUnreadMsgCountChangedEvent;
    }

    public void OnFriendInfoChanged( Models.PlayerInfo playerInfo )
    {
        sex.Refresh( playerInfo.Sex );
    }

    private void Session_OnRecvMessageEvent(Models.ChatMessage msg)
    {
        latestChat.text = msg.Content;
    }

    private void OnClick(bool isOn)
    {
        if (isOn)
        {
            // Selecting hides the hint locally; the unread count itself is not changed here.
            newMessageHint.enabled = false;
        }

        if( OnClickEvent != null )
        {
            OnClickEvent( this, isOn );
        }
    }
}
