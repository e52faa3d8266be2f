/*
 * Two watchers keep red-dot counts current. Each subscribes in Init, recounts from scratch on
 * every event, and raises its changed event only when the new count differs from the stored one.
 * UnInit must be called to drop the subscriptions, and it expects Init to have run first. The
 * unread-mail watcher also resubscribes itself when a new own player is added.
 */
using System;
using System.ComponentModel;
using System.Linq;
using AppCore;
using Common;
using Models;
using UnityEngine;

/// <summary>
/// 收到的好友请求数 (friends in state ExpectAdd), for the red dot.
/// </summary>
public class RecvAddFriendReqCountWatcher : MonoBehaviour
{
    public int RecvAddFriendReqCount { get; private set; }

    public event Action<int> OnRecvAddFriendReqCountChanged;

    public void Init()
    {
        var manager = FriendManager.Instance;
        manager.OnNotifyInitFriends += OnFriendsChanged;
        manager.OnNotifyFriendAddedBy += OnFriendChanged;
        manager.OnAcceptAddFriend += OnFriendReply;
        manager.OnRejectAddFriend += OnFriendReject;
        manager.OnNotifyFriendRemovedBy += OnFriendChanged;
        // Counting once here sets the property before any event arrives; since it starts at 0, the
        // changed event fires now only for a nonzero count.
        Count();
    }

    public void UnInit()
    {
        var manager = FriendManager.Instance;
        manager.OnNotifyInitFriends -= OnFriendsChanged;
        manager.OnNotifyFriendAddedBy -= OnFriendChanged;
        manager.OnAcceptAddFriend -= OnFriendReply;
        manager.OnRejectAddFriend -= OnFriendReject;
        manager.OnNotifyFriendRemovedBy -= OnFriendChanged;
    }

    private void OnFriendsChanged(FriendManager manager)
    {
        Count();
    }

    private void OnFriendChanged(FriendManager manager, Friend friend)
    {
        Count();
    }

    private void OnFriendReply(FriendManager manager, int errorCode, Friend friend)
    {
        Count();
    }

    private void OnFriendReject(FriendManager manager, int errorCode, Friend friend, bool isQuiet)
    {
        Count();
    }

    private void Count()
    {
        // All friends are recounted instead of tracking changes, so one method serves all five
        // events whatever their arguments.
        var count = FriendManager.Instance.Friends.Values.Count(f => f.State == FriendState.ExpectAdd);
        if (count != RecvAddFriendReqCount)
        {
            RecvAddFriendReqCount = count;
            OnRecvAddFriendReqCountChanged?.Invoke(count);
        }
    }
}

/// <summary>
/// 未读邮件数, for the red dot; follows mails added, removed and changing state.
/// </summary>
public class UnreadMailCountWatcher : MonoBehaviour
{
    private Player _player;

    public int UnreadMailCount { get; private set; }

    public event Action<int> OnUnreadMailCountChanged;

    public void Init()
    {
        // The player is kept so that UnInit detaches from this same mail collection even after
        // MyPlayer has changed.
        _player = Singleton<PlayerManager>.Instance.MyPlayer;
        Singleton<PlayerManager>.Instance.OnAddPlayer += OnAddPlayer;
        _player.Mails.OnAdd += OnMailAdd;
        _player.Mails.OnRemove += OnMailRemove;
        // Mails already present get their handler here and later ones get it in OnMailAdd, so a
        // state change of any mail, such as being read, triggers a recount.
        foreach (var mail in _player.Mails.Values)
        {
            mail.PropertyChanged += OnMailChanged;
        }
        Count();
    }

    public void UnInit()
    {
        Singleton<PlayerManager>.Instance.OnAddPlayer -= OnAddPlayer;
        _player.Mails.OnAdd -= OnMailAdd;
        _player.Mails.OnRemove -= OnMailRemove;
        foreach (var mail in _player.Mails.Values)
        {
            mail.PropertyChanged -= OnMailChanged;
        }
    }

    /// <summary>A reconnect's enter game brings a new own player: its mails are watched from then on.</summary>
    private void OnAddPlayer(PlayerManager manager, Player player)
    {
        if (player == manager.MyPlayer)
        {
            // UnInit still uses the old _player, so the old mails are detached before Init picks
            // up the new player.
            UnInit();
            Init();
        }
    }

    private void OnMailAdd(IIntKeySyncDictionary mails, int mailId, object mail)
    {
        ((Mail)mail).PropertyChanged += OnMailChanged;
        Count();
    }

    private void OnMailRemove(IIntKeySyncDictionary mails, int mailId, object mail)
    {
        ((Mail)mail).PropertyChanged -= OnMailChanged;
        Count();
    }

    private void OnMailChanged(object sender, PropertyChangedEventArgs e)
    {
        Count();
    }

    private void Count()
    {
        // Counts through the player by state, so the result does not depend on which mail or
        // property raised the event.
        var count = _player.GetMailCountByState(MailState.Unread);
        if (count != UnreadMailCount)
        {
            UnreadMailCount = count;
            OnUnreadMailCountChanged?.Invoke(count);
        }
    }
}
