/*
 * Chat window with world, room and private tabs. DoInit sets up the world and room lists, the
 * private panel and the shared input, and subscribes to send failures and to the private channel's
 * unread count; OnDestroy undoes this. Tab toggles tell ChatController which channel is active.
 * Text from either input goes through OnClickSendMsg, which rate-limits sends and hands them to
 * that channel. UIPrivateChat keeps one pooled friend item per friend session and routes the
 * focused session's messages into its list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common;
using AppCore;
using Models;

#region ChatView
public class UIChatView : UIBaseView
{
    public enum ChatViewType
    {
        /// <summary>
        /// These values double as indexes into m_TypeToggles, so the toggles must be ordered world,
        /// friend, room.
        /// </summary>
        cvtWorld = 0,  // 世界聊天窗口
        cvtFriend = 1, // 好友聊天窗口
        cvtRoom   = 2, // 房间聊天窗口
    }

    public static string VIEW_NAME = "UIChatView";

    [SerializeField]
    private Toggle[] m_TypeToggles;

    [SerializeField]
    private Image privateNewMsgHint;

    [Space]
    [SerializeField]
    private WorldChatChannelMessagesList worldMsgList;

    [SerializeField]
    private RoomChatChannelMessagesList roomMsgList;

    [SerializeField]
    private UIPrivateChat privateChat;

    /// <summary>
    /// 此输入框用于综合、房间
    /// </summary>
    [Space]
    [Tooltip("此输入框用于综合、房间")]
    [SerializeField]
    private ChatTextInput chatTextInput;

	/// <summary>
	/// No more than _maxCountAtWindow sends are allowed within _sentTimeWindow seconds; _sentCount
	/// and _sentTimeWindowStartPoint track the current window.
	/// </summary>
	[SerializeField]
	private float _sentTimeWindow = 2;
	[SerializeField]
	private int _maxCountAtWindow = 5;
	private int _sentCount;
	private float _sentTimeWindowStartPoint;

	protected override void DoInit()
    {
        base.DoInit();
        Singleton<ChatManager>.Instance.OnSendFail += OnSendFail;

        worldMsgList.Init();
        roomMsgList.Init();
        privateChat.Init();

        chatTextInput.Init();
        chatTextInput.OnInputText += OnClickSendMsg;

        // The private panel's own input uses the same send path, so its messages go to the active
        // channel and count toward the same limit.
        privateChat.ChatTextInput.OnInputText += OnClickSendMsg;

        var prvChannel = Singleton<ChatController>.Instance.GetChatChannel(ChatType.Player) as PrivateChatChannel;
        prvChannel.OnUnreadMsgCountChanged += OnUnreadMsgCountChanged;
        // Called once directly so the hint also covers unread messages that arrived before the
        // subscription.
        OnUnreadMsgCountChanged(prvChannel.UnreadMsgCount);
    }

    protected override void OnDestroy()
    {
        var prvChannel = Singleton<ChatController>.Instance.GetChatChannel(ChatType.Player) as PrivateChatChannel;
        // Unsubscribing is skipped when no private channel is returned.
        if (prvChannel != null)
        {
            prvChannel.OnUnreadMsgCountChanged -= OnUnreadMsgCountChanged;
        }

        chatTextInput.OnInputText -= OnClickSendMsg;
        chatTextInput.UnInit();

        privateChat.ChatTextInput.OnInputText -= OnClickSendMsg;
        privateChat.UnInit();

        roomMsgList.UnInit();
        worldMsgList.UnInit();

        Singleton<ChatManager>.Instance.OnSendFail -= OnSendFail;

        base.OnDestroy();
    }

    protected override void DoCloseComplete()
    {
        // Unity raises a toggle's change event only when its value actually changes, so turning
        // every toggle off lets the next SetType switch one on with an event.
        for (int i = 0; i < m_TypeToggles.Length; i++)
        {
            m_TypeToggles[i].isOn = false;
        }
        base.DoCloseComplete();
    }

    /// <summary>
    /// 设置聊天类型
    /// </summary>
    public void SetType(ChatViewType CVT, int userId = default(int))
    {
        m_TypeToggles[(int)CVT].isOn = true;

        // The room tab is shown only while RoomManager has a room; otherwise it is hidden and
        // forced off, even when CVT asked for it.
        bool canShowRoom = Singleton<RoomManager>.Instance.Room != null;
        Toggle room = m_TypeToggles[(int)ChatViewType.cvtRoom];
        Misc.SetActive(room.gameObject, canShowRoom);

        if (!canShowRoom)
        {
            room.isOn = false;
        }

        bool canShowInput = true;
        // The friend tab hides the shared input, since the private panel has its own, and opens
        // the session for userId, which defaults to 0.
        if (CVT == ChatViewType.cvtFriend)
        {
            canShowInput = false;
            privateChat.ChatWithFriend(userId);
        }

        chatTextInput.gameObject.SetActive(canShowInput);

    }
    /// <summary>
    /// These toggle handlers act only when their toggle is switched on; world and room show the
    /// shared input, while private hides it.
    /// </summary>
    public void OnClickActiveWorldChannel(bool isOn)
    {
        if (isOn)
        {
            chatTextInput.gameObject.SetActive(true);
            Singleton<ChatController>.Instance.ActiveChannel(ChatType.World);
        }
    }
    public void OnClickActiveRoomChannel(bool isOn)
    {
        if (isOn)
        {
            chatTextInput.gameObject.SetActive(true);
            Singleton<ChatController>.Instance.ActiveChannel(ChatType.Room);
        }
    }
    public void OnClickActivePrivateChannel(bool isOn)
    {
        if (isOn)
        {
            chatTextInput.gameObject.SetActive(false);
            Singleton<ChatController>.Instance.ActiveChannel(ChatType.Player);
        }
    }

    public bool OnClickSendMsg(string text)
    {
		// With a 2 second window and a limit of 5: a send at t=10 starts the window with count 1,
		// sends up to t=11.9 raise it to 5 and go out, a sixth before t=12 reaches 6 and shows
		// SendFrequentlyMsg, and at t=12 the window ends so the count resets to 1.
		bool sendOK = false;
		float now = Time.time;
		if (_sentTimeWindowStartPoint + _sentTimeWindow > now)
		{
			// Rejected attempts also raise the count, so repeated tries inside the window stay
			// blocked until it ends.
			_sentCount++;
		}
		else
		{
			_sentTimeWindowStartPoint = now;
			_sentCount = 1;
		}

		if(_sentCount <= _maxCountAtWindow)
		{
			// The method returns true only when the active channel reports ErrorCodes.OK; any
			// other code is shown as a hint, and a missing channel only logs an error.
			var chatChannel = Singleton<ChatController>.Instance.ActivedChannel;
			if (chatChannel != null)
			{
				var code = chatChannel.SendMessage(text);
				if (code == ErrorCodes.OK)
				{
					sendOK = true;
				}
				else
				{
					HintUtility.ShowHintAtErrorCode(code);
				}
			}
			else
			{
				Debug.LogError("No Channel To Send Message");
			}
		}
		else
		{
			HintUtility.ShowHint(Language.SendFrequentlyMsg);
		}

        return sendOK;
    }

    private void OnSendFail(ChatManager manager, int code)
    {
        HintUtility.ShowHintAtErrorCode(code);
    }

    private void OnUnreadMsgCountChanged(int count)
    {
        // The private tab's hint shows while the count of unread private messages is above zero.
        privateNewMsgHint.enabled = count > 0;
    }
}

public class UIPrivateChat : MonoBehaviour
{
    /// <summary>
    /// Friend items keyed by friend id; each entry comes from the pool and is subscribed to
    /// ChatFriendItemOnClick, so it must be unsubscribed and freed when removed.
    /// </summary>
    readonly Dictionary<int, ChatFriendItem> friends = new Dictionary<int, ChatFriendItem>();

    [SerializeField]
    private ScrollRect friendsList;

    [SerializeField]
    private FriendChatChannelMessagesList messagesList;

    [SerializeField]
    private ChatTextInput chatTextInput;

    private PrivateChatChannel.FriendSession currentFriendSession;

    /// <summary>
    /// Next history page to request; it rises by one on each scroll to the top and goes back to 0
    /// when the shown conversation changes.
    /// </summary>
    private int readingHistoryPageIndex = 0;

    /// <summary>
    /// 返回会话的数量
    /// </summary>
    public int SessionCount => friends.Count;

    /// <summary>
    /// TextInput组件
    /// </summary>
    public ChatTextInput ChatTextInput => chatTextInput;

    public void Init()
    {
        chatTextInput.Init();
        // The input stays hidden until a session gains focus; Channel_OnFocusSessionChanged shows
        // it.
        chatTextInput.gameObject.SetActive(false);

        var prvChannel = Singleton<ChatController>.Instance.GetChatChannel(ChatType.Player) as PrivateChatChannel;
        prvChannel.OnAddSession += Channel_OnAddSession;
        prvChannel.OnRemoveSession += Channel_OnRemoveSession;
        prvChannel.OnFocusSessionChanged += Channel_OnFocusSessionChanged;

        // Sessions that already existed are replayed through Channel_OnAddSession so they get
        // items; with none, the friend list stays hidden.
        if (prvChannel.Sessions.Count > 0)
        {
            foreach (var pair in prvChannel.Sessions)
            {
                this.Channel_OnAddSession(pair.Value);
            }
        }
        else
        {
            friendsList.gameObject.SetActive(false);
        }
        messagesList.ScrolledToTop += MessagesList_ScrolledToTop;
    }

    private void MessagesList_ScrolledToTop()
    {
        // Successive scrolls to the top request pages 0, 1, 2 and so on; nothing is requested
        // while no session is focused.
        currentFriendSession?.ReadHistory(readingHistoryPageIndex++);
    }

    public void UnInit()
    {

        messagesList.ScrolledToTop -= MessagesList_ScrolledToTop;

        var prvChannel = Singleton<ChatController>.Instance.GetChatChannel(ChatType.Player) as PrivateChatChannel;
        if (prvChannel != null)
        {
            prvChannel.OnFocusSessionChanged -= Channel_OnFocusSessionChanged;
            prvChannel.OnRemoveSession -= Channel_OnRemoveSession;
            prvChannel.OnAddSession -= Channel_OnAddSession;
        }

        foreach (var pair in friends)
        {
            // 取消好友的监听
            var friendItem = pair.Value;
            friendItem.OnClickEvent -= ChatFriendItemOnClick;
            friendItem.UnInit();
            AppCore.Common.GameObjectPool.Free(friendItem.gameObject);
        }
        friends.Clear();

        chatTextInput.UnInit();
    }

    /// <summary>
    /// 来返回一个好友会话
    /// </summary>
    /// <param name="userId"></param>
    public void ChatWithFriend(int userId)
    {
        var prvChannel = Singleton<ChatController>.Instance.GetChatChannel(ChatType.Player) as PrivateChatChannel;
        // GetOrAddSession makes sure a session exists; for a user who is not in FriendManager's
        // friends, nothing further happens here.
        var session = prvChannel.GetOrAddSession(userId);
        if (Singleton<FriendManager>.Instance.Friends.TryGetValue(userId, out Friend friend))
        {
            var item = GetOrAddItem(friend);
            item.FriendSession.IsFocus = true;
            if (item.Toggle.isOn)
            {
                // 这个可能无法触发事件
                ChatFriendItemOnClick(item, isOn: true);
            }
            else
            {
                // 这个会触发事件
                item.Toggle.isOn = true;
            }
        }
    }

    ChatFriendItem GetOrAddItem(Friend friend)
    {
        int friendId = friend.FriendId;

        if (!friends.TryGetValue(friendId, out ChatFriendItem friendItem))
        {
            friendItem = AppCore.Common.GameObjectPool.Allocate("Views/Items/ChatFriendItem").GetComponent<ChatFriendItem>();

            friendItem.transform.SetParent(friendsList.content);
            friendItem.transform.localScale = Vector3.one;
            friendItem.transform.localPosition = Vector3.zero;

            friendItem.gameObject.SetActive(true);
            friendItem.Init(friend);

            friendItem.OnClickEvent += ChatFriendItemOnClick;
            friends.Add(friendId, friendItem);
        }
        // Whether the item is new or already existed, the panel is shown while the private channel
        // is the active one.
        if (Singleton<ChatController>.Instance.ActivedChannel != null &&
            Singleton<ChatController>.Instance.ActivedChannel.ReceiverType == ChatType.Player)
        {
            gameObject.SetActive(true);
        }
        return friendItem;
    }

    private void ChatFriendItemOnClick(ChatFriendItem friendItem, bool isOn)
    {
        // Friend toggles form a radio group by hand: switching one on turns the others off without
        // notification, so their handlers do not run.
        if (isOn)
        {
            // 处理其他friendItem的Toggle
            foreach (var pair in friends)
            {
                var f = pair.Value;
                if (f.Toggle != friendItem.Toggle)
                {
                    f.Toggle.SetIsOnWithoutNotify(false);
                }
            }
        }
        else
        {
            // 强制设置为true，防止下列代码不执行的情况下，toggle是false
            friendItem.Toggle.SetIsOnWithoutNotify(true);
            // 当前会话焦点就是他的话，说明不需要进行切换
            if (friendItem.FriendSession.IsFocus)
            {
                return;
            }
        }

        // The list is cleared and the page index reset after the session is focused, so the new
        // conversation starts from an empty list and history page 0 before RecoverHotMessage and
        // the scroll to the bottom.
        friendItem.FriendSession.IsFocus = true;
        this.messagesList.ClearMessages();
        readingHistoryPageIndex = 0; // 恢复
        friendItem.FriendSession.RecoverHotMessage();
        this.messagesList.ReLayoutAndScrollToBottom();
    }

    private void OnReceiveMsgEvent(ChatMessage message)
    {
        this.messagesList.ShowNewMessage(message);
    }

    private void OnShowHistoryMessage(ChatMessage message)
    {
        this.messagesList.ShowHistoryMessage(message);
    }

    #region PrivateChatChannel events
    private void Channel_OnAddSession(PrivateChatChannel.FriendSession session)
    {
        // A session whose user FriendManager does not list as a friend gets no item and leaves the
        // friend list's visibility unchanged.
        if (Singleton<FriendManager>.Instance.Friends.TryGetValue(session.FriendId, out Friend friend))
        {
            // 添加好友会话的时候再考虑显示聊天好友列表
            friendsList.gameObject.SetActive(true);
            GetOrAddItem(friend);
        }
    }

    private void Channel_OnRemoveSession(PrivateChatChannel.FriendSession session)
    {
        if (friends.TryGetValue(session.FriendId, out ChatFriendItem friendItem))
        {
            // 取消好友的监听
            friendItem.OnClickEvent -= ChatFriendItemOnClick;
            friendItem.UnInit();

            AppCore.Common.GameObjectPool.Free(friendItem.gameObject);

            this.friends.Remove(session.FriendId);
        }

        // The friend list is hidden once its last item has been removed.
        friendsList.gameObject.SetActive(this.friends.Count > 0);
    }

    private void Channel_OnFocusSessionChanged(PrivateChatChannel.FriendSession pre, PrivateChatChannel.FriendSession now)
    {
        // Message handlers move from the previous session to the new one, so only the focused
        // session's new and history messages reach the list.
        if (pre != null)
        {
            pre.OnRecvMessageEvent -= OnReceiveMsgEvent;
            pre.OnReadHistoryMessageEvent -= OnShowHistoryMessage;
        }

        if (now != null)
        {
            now.OnRecvMessageEvent += OnReceiveMsgEvent;
            now.OnReadHistoryMessageEvent += OnShowHistoryMessage;
        }
        else
        {
            // With no focused session, the list is emptied and the page index reset.
            messagesList.ClearMessages();
            readingHistoryPageIndex = 0; // 恢复
        }

        currentFriendSession = now;
        chatTextInput.gameObject.SetActive(now != null);
    }

    #endregion

    void OnDisable()
    {
        // Hiding the panel calls CancelFocusAnySession on the private channel when one is
        // returned.
        var prvChannel = Singleton<ChatController>.Instance.GetChatChannel(ChatType.Player) as PrivateChatChannel;
        if (prvChannel != null)
        {
            prvChannel.CancelFocusAnySession();
        }
    }
}
#endregion 
