/*
 * Private chat channel that keeps one FriendSession per friend user id. A session is created when
 * a message arrives or when FriendManager reports a normal friend online, and it is removed when
 * that friend goes offline or the friendship ends. Sessions report unread and focus changes back
 * to the channel, which sums unread counts and tracks one focused session as the target of
 * SendMessage. Each session keeps its messages in memory, appends them to a per-friend file on
 * removal or UnInit, and pages older messages back from memory and then from that file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AppCore;
using AppCore.Common;
using Common;
using MessagePack;
using Models;
using UnityEngine;

public class PrivateChatChannel : IChatChannel
{
    public event Action<FriendSession> OnAddSession;
    public event Action<FriendSession> OnRemoveSession;
    public event Action<int> OnUnreadMsgCountChanged;
    public event Action<ChatMessage> OnRecvMessage;
    public event Action<FriendSession, FriendSession> OnFocusSessionChanged;

    /// <summary>
    /// Keyed by friend user id; null until Init runs.
    /// </summary>
    public Dictionary<int, FriendSession> Sessions { get; private set; }

    /// <summary>
    /// Set when a session gains focus; cleared by CancelFocusAnySession or by removing that
    /// session.
    /// </summary>
    private FriendSession FocusSession { get; set; }

    public ChatType ReceiverType => ChatType.Player;

    /// <summary>
    /// Summed over all sessions on every read, so it stays correct after sessions are removed.
    /// </summary>
    public int UnreadMsgCount
    {
        get
        {
            int count = 0;
            foreach (var pair in this.Sessions)
            {
                var session = pair.Value;
                count += session.UnreadMsgCount;
            }

            return count;
        }
    }

    /// <summary>
    /// Returns itself so creation and initialization can be chained.
    /// </summary>
    public IChatChannel Init()
    {
        this.Sessions = new Dictionary<int, FriendSession>();

        FriendManager.Instance.OnNotifyInitFriends += this.OnNotifyInitFriends;
        FriendManager.Instance.OnAcceptAddFriend += this.OnAcceptAddFriend;
        FriendManager.Instance.OnNotifyFriendInfoChanged += this.OnNotifyFriendInfoChanged;
        FriendManager.Instance.OnNotifyFriendRemovedBy += this.OnNotifyFriendRemovedBy;
        FriendManager.Instance.OnRemoveFriend += this.OnRemoveFriend;

        return this;
    }

    public void UnInit()
    {
        FriendManager.Instance.OnNotifyInitFriends -= this.OnNotifyInitFriends;
        FriendManager.Instance.OnNotifyFriendInfoChanged -= this.OnNotifyFriendInfoChanged;
        FriendManager.Instance.OnNotifyFriendRemovedBy -= this.OnNotifyFriendRemovedBy;
        FriendManager.Instance.OnAcceptAddFriend -= this.OnAcceptAddFriend;
        FriendManager.Instance.OnRemoveFriend -= this.OnRemoveFriend;

        foreach (var pair in this.Sessions)
        {
            var session = pair.Value;
            session.OnUnreadMsgCountChangedEvent -= this.OnSessionUnreadMsgCountChange;
            session.OnIsFocusChanged -= this.OnActiveSessionChanged;
            // Each session is saved before the dictionary is cleared, because its unsaved messages
            // exist only in memory.
            session.SaveToFile();
        }

        this.Sessions.Clear();
    }

    public void DoRecvMessage(ChatMessage message)
    {
        // A session is made for any sender, even one that no friend event added.
        var id = message.Sender.UserId;
        var session = GetOrAddSession(id);
        session.OnRecvMessage(message);
    }

    public int SendMessage(string msgContent)
    {
        // Without a focused session there is no recipient, so InvalidOperation is returned and
        // nothing is sent.
        if (this.FocusSession != null)
        {
            msgContent = EmojiParse.ParsePlaceholders(msgContent);
            var ret = ChatManager.Instance.SendToPlayer(this.FocusSession.FriendId, msgContent);
            // On success the text is echoed into the focused session as a message from the local
            // player, so it shows in that session's history; since the session is focused, its
            // unread count stays at zero.
            if (ret == ErrorCodes.OK)
            {
                var myInfo = PlayerManager.Instance.MyPlayer;
                this.FocusSession.OnRecvMessage(new ChatMessage
                {
                    ChatType = ChatType.Player,
                    Content = msgContent,
                    Sender = new ChatContact
                    {
                        UserId = myInfo.UserId,
                        HeadFrame = myInfo.HeadFrame,
                        HeadIcon = myInfo.HeadIcon,
                        NickName = myInfo.NickName,
                        Sex = myInfo.Sex,
                    },
                });
            }
            return ret;
        }

        return EC.InvalidOperation;
    }

    public FriendSession GetSession(int userId)
    {
        var existed = this.Sessions.TryGetValue(userId, out var session);
        return existed ? session : null;
    }

    public void CancelFocusAnySession()
    {
        foreach (var pair in this.Sessions)
        {
            // Each session whose focus flips has its unread count reset and raises a false
            // notification, which OnActiveSessionChanged ignores.
            pair.Value.IsFocus = false;
        }
        // Listeners get the old focus and null before the field is cleared.
        this.OnFocusSessionChanged?.Invoke(this.FocusSession, null);
        this.FocusSession = null;
    }

    public void RecoverMessages()
    {
    }

    public FriendSession GetOrAddSession(int userId)
    {
        var existed = this.Sessions.TryGetValue(userId, out var session);
        if (!existed)
        {
            session = new FriendSession(userId);
            this.Sessions.Add(userId, session);
            // Handlers are attached before OnAddSession fires, so listeners see a fully wired
            // session.
            session.OnUnreadMsgCountChangedEvent += this.OnSessionUnreadMsgCountChange;
            session.OnIsFocusChanged += this.OnActiveSessionChanged;
            this.OnAddSession?.Invoke(session);
        }

        return session;
    }

    public void RemoveSession(int userId)
    {
        var existed = this.Sessions.TryGetValue(userId, out var session);
        if (existed)
        {
            // Detached first so later focus or unread changes on this object no longer reach the
            // channel.
            session.OnUnreadMsgCountChangedEvent -= this.OnSessionUnreadMsgCountChange;
            session.OnIsFocusChanged -= this.OnActiveSessionChanged;
            if (this.FocusSession != null && this.FocusSession.FriendId == userId)
            {
                this.OnFocusSessionChanged?.Invoke(this.FocusSession, null);
                this.FocusSession = null;
            }
            this.OnRemoveSession?.Invoke(session);
            session.SaveToFile();
            // Removed before the total is recomputed, so the total excludes this session: with A
            // at 2 unread and B at 3, removing A reports 3.
            this.Sessions.Remove(userId);
            if (session.UnreadMsgCount > 0)
            {
                this.OnUnreadMsgCountChanged?.Invoke(this.UnreadMsgCount);
            }
        }
    }

    private void OnActiveSessionChanged(FriendSession session, bool focus)
    {
        // Only gaining focus is handled here; losing focus changes nothing in the channel.
        if (focus)
        {
            // Listeners get the previous and the new focus before the field changes; then every
            // other session is unfocused, so one stays focused.
            this.OnFocusSessionChanged?.Invoke(this.FocusSession, session);
            this.FocusSession = session;

            foreach (var pair in this.Sessions)
            {
                var other = pair.Value;
                if (other != session)
                {
                    other.IsFocus = false;
                }
            }
        }
    }

    private void OnSessionUnreadMsgCountChange(int value)
    {
        this.OnUnreadMsgCountChanged?.Invoke(this.UnreadMsgCount);
    }

    private void OnNotifyInitFriends(FriendManager manager)
    {
        // Only online friends in Normal state get sessions; existing sessions are not removed
        // here.
        foreach (var pair in manager.Friends)
        {
            int userId = pair.Key;
            var friend = pair.Value;
            if (friend.State == FriendState.Normal)
            {
                if (friend.Info.IsOnline)
                {
                    this.GetOrAddSession(userId);
                }
            }
        }
    }

    private void OnNotifyFriendInfoChanged(FriendManager arg1, Friend friend)
    {
        // Friends in other states are left alone; for Normal friends, online status adds the
        // session and offline status removes it.
        if (friend.State == FriendState.Normal)
        {
            if (friend.Info.IsOnline)
            {
                this.GetOrAddSession(friend.FriendId);
            }
            else
            {
                this.RemoveSession(friend.FriendId);
            }
        }
    }

    private void OnNotifyFriendRemovedBy(FriendManager arg1, Friend friend)
    {
        this.RemoveSession(friend.FriendId);
    }

    private void OnAcceptAddFriend(FriendManager arg1, int code, Friend friend)
    {
        // Only a successful accept of a friend who is online opens a session.
        if (code == ErrorCodes.OK && friend.Info.IsOnline)
        {
            this.GetOrAddSession(friend.FriendId);
        }
    }

    private void OnRemoveFriend(FriendManager arg1, int arg2, Friend friend)
    {
        this.RemoveSession(friend.FriendId);
    }

    #region Subclasses

    /// <summary>
    /// Per-friend message store: it counts unread messages while not focused, keeps recent messages
    /// for replay, and reads older pages from memory and then from disk.
    /// </summary>
    public class FriendSession
    {
        /// <summary>
        /// Page size for ReadHistory and capacity of the hot queue.
        /// </summary>
        public const int Pag_Size = 10;

        public FriendSession(int userId)
        {
            this.FriendId = userId;

            this.unsavedRecords = new List<ChatMessage>();
            this.hotRecords = new Queue<ChatMessage>(Pag_Size);
        }

        public event Action<FriendSession, bool> OnIsFocusChanged;

        public event Action<int> OnUnreadMsgCountChangedEvent;

        public event Action<ChatMessage> OnRecvMessageEvent;

        public event Action<ChatMessage> OnReadHistoryMessageEvent;

        private bool focus = false;
        private int unreadMsgCount = 0;

        /// <summary>
        /// Filled by LoadFromFile on first need and then cached; fileLoaded makes the file be read
        /// at most once per session.
        /// </summary>
        private List<ChatMessage> recordsFromFile;
        /// <summary>
        /// Every message since the session was created, in order; SaveToFile appends them to the
        /// file.
        /// </summary>
        private readonly List<ChatMessage> unsavedRecords;
        /// <summary>
        /// The latest ten messages at most, oldest first, replayed by RecoverHotMessage.
        /// </summary>
        private readonly Queue<ChatMessage> hotRecords;
        private bool fileLoaded = false;

        public int FriendId
        {
            get; private set;
        }

        public bool IsFocus
        {
            get { return focus; }
            set
            {
                // Any change, on or off, resets the unread count before notifying.
                if (this.focus != value)
                {
                    this.focus = value;
                    this.UnreadMsgCount = 0;
                    this.OnIsFocusChanged?.Invoke(this, value);
                }
            }
        }

        public int UnreadMsgCount
        {
            get { return unreadMsgCount; }
            private set
            {
                // Raised only when the value actually changes.
                if (this.unreadMsgCount != value)
                {
                    this.unreadMsgCount = value;
                    this.OnUnreadMsgCountChangedEvent?.Invoke(value);
                }
            }
        }

        public ChatMessage LatestMessage { get; private set; }

        /// <summary>
        /// Emits one page of older messages, newest first. It skips the messages in hotRecords,
        /// walks unsavedRecords backward, then continues from the end of the file. With 25 unsaved
        /// and 10 hot: page 0 gives indices 14 to 5; page 1 gives 4 to 0 and, with 30 file records,
        /// file indices 29 to 25; page 2 starts at -6 and goes straight to file indices 24 to 15.
        /// </summary>
        public void ReadHistory(int pageIndex)
        {
            int cnt = Pag_Size;
            int i = this.unsavedRecords.Count - this.hotRecords.Count - Pag_Size * pageIndex - 1;
            for (; i >= 0 && cnt > 0; cnt--, i--)
            {
                var record = this.unsavedRecords[i];
                this.OnReadHistoryMessageEvent?.Invoke(record);
            }
            if (cnt > 0)
            {
                var fileRecords = this.LoadFromFile();
                if (fileRecords != null)
                {
                    // A negative i tells how far past the start of the memory list the page
                    // reaches, so adding the file length continues at the matching file record.
                    i += fileRecords.Count;
                    for (; i >= 0 && cnt > 0; cnt--, i--)
                    {
                        var record = fileRecords[i];
                        this.OnReadHistoryMessageEvent?.Invoke(record);
                    }
                }
            }
        }

        public void RecoverHotMessage()
        {
            // A queue enumerates oldest first, so the messages replay in order.
            foreach (var record in this.hotRecords)
            {
                this.OnRecvMessageEvent?.Invoke(record);
            }
            UnreadMsgCount = 0;
        }

        public void OnRecvMessage(ChatMessage message)
        {
            // While the session is focused, the message counts as read.
            if (this.focus)
            {
                this.UnreadMsgCount = 0;
            }
            else
            {
                this.UnreadMsgCount += 1;
            }
            this.unsavedRecords.Add(message);
            // Dropping the oldest keeps the hot queue at Pag_Size.
            if (this.hotRecords.Count == Pag_Size)
            {
                this.hotRecords.Dequeue();
            }
            this.hotRecords.Enqueue(message);
            this.LatestMessage = message;
            this.OnRecvMessageEvent?.Invoke(message);
        }

        public void SaveToFile()
        {
            // With nothing to write, no file or directory is created.
            if (this.unsavedRecords.Count == 0)
            {
                return;
            }
            // One file per friend, chat/<friend id> under the persistent data path.
            var path = Path.Combine(Application.persistentDataPath, "chat", this.FriendId.ToString());
            var dir = Path.GetDirectoryName(path);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // Opened in append mode, so each save adds to the records already stored.
            var sw = new StreamWriter(path, true) { AutoFlush = true };
            if (sw.BaseStream.CanSeek)
            {
                sw.BaseStream.Seek(0, SeekOrigin.End);
            }
            foreach (var record in this.unsavedRecords)
            {
                // Each record is written as base64 of its MessagePack bytes, one per line; base64
                // has no line breaks, so LoadFromFile can split records with ReadLine.
                var content = Convert.ToBase64String(MessagePackSerializer.Serialize(record));
                sw.WriteLine(content);
            }
            sw.Close();
            sw.Dispose();
        }

        private List<ChatMessage> LoadFromFile()
        {
            if (this.fileLoaded)
            {
                return this.recordsFromFile;
            }

            var path = Path.Combine(Application.persistentDataPath, "chat", this.FriendId.ToString());

            // A missing file still gives an empty list, which is cached.
            this.recordsFromFile = new List<ChatMessage>();

            if (File.Exists(path))
            {
                using (var sr = new StreamReader(path))
                {
                    while (!sr.EndOfStream)
                    {
                        var chat = MessagePackSerializer.Deserialize<ChatMessage>(Convert.FromBase64String(sr.ReadLine()));
                        this.recordsFromFile.Add(chat);
                    }
                }
            }

            this.fileLoaded = true;

            return this.recordsFromFile;
        }
    }

    #endregion
}
