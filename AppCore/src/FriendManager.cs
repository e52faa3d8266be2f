/*
 * Keeps a client-side cache of friends and pending friend requests in sync with the server, and
 * relays each outcome through callback properties. The public request methods only build and send
 * a message and return whether it could be sent. The real result arrives later as a response
 * message, whose handler updates _friends or SearchResults and then invokes the matching On*
 * callback. Unsolicited server notices go through the same kind of handler and change the cache
 * before raising their own callbacks. Stop unregisters every handler and empties both caches.
 */
using Common;
using Models;
using Models.Msgs;
using Network;
using System;
using System.Collections.Generic;

namespace AppCore
{
    // 好友管理器
    public class FriendManager : Singleton<FriendManager>
    {
        // 所有好友及好友请求     Key:好友ID
        public IReadOnlyDictionary<int, Friend> Friends
        {
            // Exposes the live dictionary read-only. Entries are the same Friend objects the
            // handlers mutate in place, so callers see State, Info and Intimacy changes without a
            // new lookup.
            get { return _friends; }
        }
        // 最近一次搜索的结果
        public List<FriendSearchResult> SearchResults { get; } = new List<FriendSearchResult>();
        // 通知初始好友列表事件
        public Action<FriendManager> OnNotifyInitFriends { get; set; }
        // 添加好友应答事件
        public Action<FriendManager, int, Friend> OnAddFriend { get; set; }
        // 接受好友请求应答事件
        public Action<FriendManager, int, Friend> OnAcceptAddFriend { get; set; }
        // 拒绝好友请求应答事件(是否静默拒绝)
        public Action<FriendManager, int, Friend, bool> OnRejectAddFriend { get; set; }
        // 删除好友应答事件
        public Action<FriendManager, int, Friend> OnRemoveFriend { get; set; }
        // 搜索好友应答事件
        public Action<FriendManager, int> OnSearchFriends { get; set; }
        // 通知被别人请求添加好友事件
        public Action<FriendManager, Friend> OnNotifyFriendAddedBy { get; set; }
        // 通知好友请求被对方接受事件
        public Action<FriendManager, Friend> OnNotifyAddFriendAcceptedBy { get; set; }
        // 通知好友请求被对方拒绝事件
        public Action<FriendManager, Friend, bool> OnNotifyAddFriendRejectedBy { get; set; }
        // 通知被对方删除好友事件
        public Action<FriendManager, Friend> OnNotifyFriendRemovedBy { get; set; }
        // 通知好友信息有所变更事件
        public Action<FriendManager, Friend> OnNotifyFriendInfoChanged { get; set; }

        /// <summary>
        /// Keyed by FriendId. Every insert uses the indexer, so a repeated ID overwrites the older
        /// entry instead of throwing.
        /// </summary>
        private readonly Dictionary<int, Friend> _friends = new Dictionary<int, Friend>();

        /// <summary>
        /// The cache and callbacks are only updated through the handlers registered here, so this
        /// must run before any request is sent or any notice arrives.
        /// </summary>
        public void Start()
        {
            var manager = NetClientServiceManager.Instance;
            manager.RegisterHandler<NotifyInitFriendsMsg>(HandleNotifyInitFriendsMsg);
            manager.RegisterHandler<AddFriendRspMsg>(HandleAddFriendRspMsg);
            manager.RegisterHandler<AcceptAddFriendRspMsg>(HandleAcceptAddFriendRspMsg);
            manager.RegisterHandler<RejectAddFriendRspMsg>(HandleRejectAddFriendRspMsg);
            manager.RegisterHandler<RemoveFriendRspMsg>(HandleRemoveFriendRspMsg);
            manager.RegisterHandler<SearchFriendsRspMsg>(HandleSearchFriendsRspMsg);
            manager.RegisterHandler<NotifyFriendAddedByMsg>(HandleNotifyFriendAddedByMsg);
            manager.RegisterHandler<NotifyAddFriendAcceptedByMsg>(HandleNotifyAddFriendAcceptedByMsg);
            manager.RegisterHandler<NotifyAddFriendRejectedByMsg>(HandleNotifyAddFriendRejectedByMsg);
            manager.RegisterHandler<NotifyFriendRemovedByMsg>(HandleNotifyFriendRemovedByMsg);
            manager.RegisterHandler<NotifyFriendInfoChangedMsg>(HandleNotifyFriendInfoChangedMsg);
            manager.RegisterHandler<NotifyFriendIntimacyChangedMsg>(HandleNotifyFriendIntimacyChangedMsg);
        }
        /// <summary>
        /// Handlers are unregistered by message type alone. Clearing afterwards leaves the manager
        /// empty, so after a later Start the cache is rebuilt from the next NotifyInitFriendsMsg.
        /// </summary>
        public void Stop()
        {
            var manager = NetClientServiceManager.Instance;
            manager.UnregisterHandler<NotifyInitFriendsMsg>();
            manager.UnregisterHandler<AddFriendRspMsg>();
            manager.UnregisterHandler<AcceptAddFriendRspMsg>();
            manager.UnregisterHandler<RejectAddFriendRspMsg>();
            manager.UnregisterHandler<RemoveFriendRspMsg>();
            manager.UnregisterHandler<SearchFriendsRspMsg>();
            manager.UnregisterHandler<NotifyFriendAddedByMsg>();
            manager.UnregisterHandler<NotifyAddFriendAcceptedByMsg>();
            manager.UnregisterHandler<NotifyAddFriendRejectedByMsg>();
            manager.UnregisterHandler<NotifyFriendRemovedByMsg>();
            manager.UnregisterHandler<NotifyFriendInfoChangedMsg>();
            manager.UnregisterHandler<NotifyFriendIntimacyChangedMsg>();

            _friends.Clear();
            SearchResults.Clear();
        }

        // 请求添加好友
        public int AddFriend(int userId)
        {
            var req = new AddFriendReqMsg();
            req.FriendId = userId;
            // A return of ErrorCodes.OK only means the request was handed to the network. Whether
            // the friend was added is reported later through OnAddFriend.
            return Send(ref req);
        }
        // 接受好友请求
        public int AcceptAddFriend(int friendId)
        {
            var req = new AcceptAddFriendReqMsg();
            req.FriendId = friendId;
            return Send(ref req);
        }
        // 拒绝好友请求(静默拒绝时不通知对方)
        public int RejectAddFriend(int friendId, bool quiet)
        {
            var req = new RejectAddFriendReqMsg();
            req.FriendId = friendId;
            // The response carries its own IsQuiet value, and that value is what OnRejectAddFriend
            // receives.
            req.IsQuiet = quiet;
            return Send(ref req);
        }
        // 删除好友
        public int RemoveFriend(int friendId)
        {
            var req = new RemoveFriendReqMsg();
            req.FriendId = friendId;
            return Send(ref req);
        }
        // 按用户ID或昵称搜索玩家
        public int SearchFriends(string condition)
        {
            var req = new SearchFriendsReqMsg();
            req.Condition = condition;
            return Send(ref req);
        }

        /// <summary>
        /// Maps the boolean send result to an error code: false becomes ErrorCodes.NetworkError and
        /// true becomes ErrorCodes.OK.
        /// </summary>
        private static int Send<TMsg>(ref TMsg req) where TMsg : struct
        {
            if(!NetClientServiceManager.Instance.Send(ref req))
                return ErrorCodes.NetworkError;
            else
                return ErrorCodes.OK;
        }
        /// <summary>
        /// Returns the removed Friend, or null when the ID is not cached. Callers use null to
        /// decide whether to raise a callback.
        /// </summary>
        private Friend RemoveFriendById(int friendId)
        {
            if(_friends.TryGetValue(friendId, out var friend))
                _friends.Remove(friendId);
            return friend;
        }

        /// <summary>
        /// Replaces the whole cache instead of merging, so friends missing from this list are
        /// dropped. A null list leaves the cache empty, and the callback still fires.
        /// </summary>
        private void HandleNotifyInitFriendsMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyInitFriendsMsg>();
            _friends.Clear();
            if(msg.Friends != null)
            {
                foreach(var item in msg.Friends)
                    _friends[item.FriendId] = item;
            }
            OnNotifyInitFriends?.Invoke(this);
        }
        private void HandleAddFriendRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<AddFriendRspMsg>();
            // On failure, or when the response carries no Friend, the cache is left unchanged, but
            // OnAddFriend is still raised with the error code and a possibly null Friend.
            if(msg.ErrorCode == ErrorCodes.OK && msg.Friend != null)
                _friends[msg.Friend.FriendId] = msg.Friend;
            OnAddFriend?.Invoke(this, msg.ErrorCode, msg.Friend);
        }
        private void HandleAcceptAddFriendRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<AcceptAddFriendRspMsg>();
            // The lookup runs whatever the error code, so the callback can report which entry the
            // response concerns. friend is null when the ID is not cached, and the callback fires
            // anyway.
            _friends.TryGetValue(msg.FriendId, out var friend);
            if(msg.ErrorCode == ErrorCodes.OK && friend != null)
                friend.State = FriendState.Normal;
            OnAcceptAddFriend?.Invoke(this, msg.ErrorCode, friend);
        }
        private void HandleRejectAddFriendRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<RejectAddFriendRspMsg>();
            Friend friend;
            // Only a successful reject drops the entry. On failure the entry is just looked up, so
            // the callback still receives it, or null if it was not cached.
            if(msg.ErrorCode == ErrorCodes.OK)
                friend = RemoveFriendById(msg.FriendId);
            else
                _friends.TryGetValue(msg.FriendId, out friend);
            OnRejectAddFriend?.Invoke(this, msg.ErrorCode, friend, msg.IsQuiet);
        }
        private void HandleRemoveFriendRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<RemoveFriendRspMsg>();
            Friend friend;
            // Same shape as the reject handler: the entry is removed only on OK, and otherwise it
            // is only looked up.
            if(msg.ErrorCode == ErrorCodes.OK)
                friend = RemoveFriendById(msg.FriendId);
            else
                _friends.TryGetValue(msg.FriendId, out friend);
            OnRemoveFriend?.Invoke(this, msg.ErrorCode, friend);
        }
        private void HandleSearchFriendsRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<SearchFriendsRspMsg>();
            // A failed search leaves the previous results in place. A successful one with null
            // Results leaves the list empty.
            if(msg.ErrorCode == ErrorCodes.OK)
            {
                SearchResults.Clear();
                if(msg.Results != null)
                    SearchResults.AddRange(msg.Results);
            }
            OnSearchFriends?.Invoke(this, msg.ErrorCode);
        }
        private void HandleNotifyFriendAddedByMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyFriendAddedByMsg>();
            // Unlike the response handlers, this notice raises its callback only when the cache
            // actually changed, so a failed or empty notice is ignored.
            if(msg.ErrorCode == ErrorCodes.OK && msg.Friend != null)
            {
                _friends[msg.Friend.FriendId] = msg.Friend;
                OnNotifyFriendAddedBy?.Invoke(this, msg.Friend);
            }
        }
        private void HandleNotifyAddFriendAcceptedByMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyAddFriendAcceptedByMsg>();
            // Ignored when the ID is not cached, since then there is no entry whose State could
            // change.
            if(msg.ErrorCode == ErrorCodes.OK && _friends.TryGetValue(msg.FriendId, out var friend))
            {
                friend.State = FriendState.Normal;
                OnNotifyAddFriendAcceptedBy?.Invoke(this, friend);
            }
        }
        private void HandleNotifyAddFriendRejectedByMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyAddFriendRejectedByMsg>();
            // A non-OK notice and an unknown ID both yield null, and in either case no callback is
            // raised.
            var friend = msg.ErrorCode == ErrorCodes.OK ? RemoveFriendById(msg.FriendId) : null;
            if(friend != null)
                OnNotifyAddFriendRejectedBy?.Invoke(this, friend, msg.IsQuiet);
        }
        private void HandleNotifyFriendRemovedByMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyFriendRemovedByMsg>();
            // This handler has no error-code check: any removal notice drops the cached entry, and
            // the callback fires only if an entry existed.
            var friend = RemoveFriendById(msg.FriendId);
            if(friend != null)
                OnNotifyFriendRemovedBy?.Invoke(this, friend);
        }
        private void HandleNotifyFriendInfoChangedMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyFriendInfoChangedMsg>();
            if(_friends.TryGetValue(msg.FriendId, out var friend))
            {
                // Replaces the Info reference on the shared Friend object, so anyone holding that
                // object sees the new info.
                friend.Info = msg.Info;
                OnNotifyFriendInfoChanged?.Invoke(this, friend);
            }
        }
        private void HandleNotifyFriendIntimacyChangedMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyFriendIntimacyChangedMsg>();
            // Updates Intimacy without raising any callback, so listeners only see the change when
            // they next read the Friend.
            if(_friends.TryGetValue(msg.FriendId, out var friend))
                friend.Intimacy = msg.Intimacy;
        }
    }
}
