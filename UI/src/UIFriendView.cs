/*
 * Shows the player's friends, incoming friend requests, blocked players and friend search results,
 * and keeps the rows in step with events from FriendManager, BlockManager and RoomManager. Friend
 * rows are pooled UIFriendItem objects keyed by friend id. One set of rows serves both the friends
 * tab and the requests tab, with _showFriendState telling each row which state to show.
 * DoOpenStart builds the list and subscribes to every event, and DoCloseComplete unsubscribes and
 * returns every row to the pool, so the two must stay paired.
 */
using AppCore;
using Common;
using Models;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIFriendView : UIBaseView
{
    public const string VIEW_NAME = "UIFriendView";
    /// <summary>
    /// Maps each FriendId to its row. TryAddItem and TryRemoveItem are the only writers, so there
    /// is at most one row per friend.
    /// </summary>
    readonly Dictionary<int, UIFriendItem> _itemsDic = new Dictionary<int, UIFriendItem>();

    [SerializeField] Toggle m_togSearch;
    [SerializeField] Text m_NoDataHint;
    [SerializeField] Text m_NoSearchDataHint;
    [SerializeField] InputField _searchCondition;
    [SerializeField] ScrollRect _results;
    [SerializeField] ScrollRect _listView;
    [SerializeField] ScrollRect _listBlockView;
    [SerializeField] Image privateChatHint;
    [SerializeField] Image addFriendRequestHint;
    [SerializeField] RecvAddFriendReqCountWatcher recvAddFriendReqCountWatcher;

    /// <summary>
    /// If the id already has a row, that row is returned as it is, without SetData. Repeated add
    /// events therefore never create a second row, but callers that need fresh data call UpdateInfo
    /// themselves.
    /// </summary>
    UIFriendItem TryAddItem(Friend friend)
    {
        if (_itemsDic.TryGetValue(friend.FriendId, out var ret))
            return ret;

        ret = GameObjectPool.Allocate("Views/Items/UIFriendItem").GetComponent<UIFriendItem>();

        ret.SetData(friend, _showFriendState);
        ret.OnClick += OnClickItem;
        // SetParent keeps the world transform by default, so the scale and local position are
        // reset afterwards to clear what the pooled object carried.
        ret.transform.SetParent(_listView.content);
        ret.transform.localScale = Vector3.one;
        ret.transform.localPosition = Vector3.zero;
        _itemsDic.Add(friend.FriendId, ret);
        return ret;
    }

    /// <summary>
    /// Unknown ids are ignored. The OnClick handler is detached before the object goes back to the
    /// pool, so a reused row cannot call into this view.
    /// </summary>
    void TryRemoveItem(Friend friend)
    {
        if (_itemsDic.TryGetValue(friend.FriendId, out var ret))
        {
            _itemsDic.Remove(friend.FriendId);
            ret.Clean();
            ret.OnClick -= OnClickItem;
            ret.transform.SetParent(null);
            GameObjectPool.Free("Views/Items/UIFriendItem", ret.gameObject);
        }
    }

    /// <summary>
    /// Sets every row to the given state and returns true when at least one row's UpdateInfo
    /// returns true. For example, if three rows all return false for ExpectAdd, the result is false
    /// and callers show the no-data hint.
    /// </summary>
    bool RefreshItems(FriendState friendState)
    {
        var has = false;
        foreach (var kvp in _itemsDic)
        {
            var item = kvp.Value;
            item.SetShowFriendState(friendState);
            if (item.UpdateInfo())
                has = true;
        }

        return has;
    }

    /// <summary>
    /// Adds a row for each friend FriendManager holds, keeping rows that already exist. Returns
    /// whether any row's GameObject is active.
    /// </summary>
    bool InitFriendList()
    {
        bool has = false;
        foreach (var kvp in Singleton<FriendManager>.Instance.Friends)
        {
            var item = TryAddItem(kvp.Value);
            if (item.gameObject.activeSelf)
                has = true;
        }

        return has;
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        var has = InitFriendList();
        // The no-data hint is shown only when no row is active, and the search hint always starts
        // hidden.
        Misc.SetActive(m_NoDataHint.gameObject, !has);
        Misc.SetActive(m_NoSearchDataHint.gameObject, false);

        // Each subscription here has a matching -= in DoCloseComplete. Without it, the singleton
        // managers would keep calling a closed view.
        Singleton<FriendManager>.Instance.OnNotifyInitFriends += OnNotifyInitFriends;
        Singleton<FriendManager>.Instance.OnNotifyFriendInfoChanged += OnNotifyFriendInfoChanged;
        Singleton<FriendManager>.Instance.OnAddFriend += OnAddFriend;
        Singleton<FriendManager>.Instance.OnNotifyFriendAddedBy += OnNotifyFriendAddedBy;
        Singleton<FriendManager>.Instance.OnRemoveFriend += OnRemoveFriend;
        Singleton<FriendManager>.Instance.OnNotifyFriendRemovedBy += OnNotifyFriendRemovedBy;
        Singleton<FriendManager>.Instance.OnAcceptAddFriend += OnAcceptAddFriend;
        Singleton<FriendManager>.Instance.OnNotifyAddFriendAcceptedBy += OnNotifyAddFriendAcceptedBy;
        Singleton<FriendManager>.Instance.OnRejectAddFriend += OnRejectAddFriend;
        Singleton<FriendManager>.Instance.OnNotifyAddFriendRejectedBy += OnNotifyAddFriendRejectedBy;
        Singleton<FriendManager>.Instance.OnSearchFriends += OnSearchFriends;

        Singleton<RoomManager>.Instance.OnAddRoom += OnAddRoom;
        Singleton<RoomManager>.Instance.OnNotifyAfterRemoveRoom += OnNotifyAfterRemoveRoom;


        Singleton<BlockManager>.Instance.OnAddBlock += OnAddBlock;
        Singleton<BlockManager>.Instance.OnNotifyBlockInfoChanged += OnNotifyBlockInfoChanged;
        Singleton<BlockManager>.Instance.OnNotifyInitBlocks += OnNotifyInitBlocks;
        Singleton<BlockManager>.Instance.OnRemoveBlock += OnRemoveBlock;

        // The watcher is initialised before its count is read. The current count is applied once
        // by hand, so the badge is correct before any change event arrives.
        recvAddFriendReqCountWatcher.Init();
        OnAddMeAsFriendRequestsCountChanged(recvAddFriendReqCountWatcher.RecvAddFriendReqCount);
        recvAddFriendReqCountWatcher.OnRecvAddFriendReqCountChanged += OnAddMeAsFriendRequestsCountChanged;


        // The unread count is applied right after subscribing, so the private chat badge starts
        // out correct.
        var channel = Singleton<ChatController>.Instance.GetChatChannel(ChatType.Player) as PrivateChatChannel;
        channel.OnUnreadMsgCountChanged += PrivateChanneOnUnreadMsgCountChanged;
        PrivateChanneOnUnreadMsgCountChanged(channel.UnreadMsgCount);
    }

    /// <summary>
    /// Selects the tab the shared rows display: Normal for the friends tab and ExpectAdd for
    /// incoming requests. TryAddItem, RefreshItems and OnClickItem read it.
    /// </summary>
    private FriendState _showFriendState = FriendState.Normal;


    void OnAddRoom(RoomManager arg1, int arg2)
    {
        // Room changes can alter what a friend row shows, so rows are refreshed for the tab shown.
        RefreshItems(_showFriendState);
    }

    /// <summary>
    /// Adds rows for friends loaded after the view opened. The no-data hint is not updated here.
    /// </summary>
    void OnNotifyInitFriends(FriendManager friendManager)
    {
        InitFriendList();
    }

    protected override void DoCloseComplete()
    {
        var channel = Singleton<ChatController>.Instance.GetChatChannel(ChatType.Player) as PrivateChatChannel;
        if (channel != null)
            channel.OnUnreadMsgCountChanged -= PrivateChanneOnUnreadMsgCountChanged;

        recvAddFriendReqCountWatcher.UnInit();
        recvAddFriendReqCountWatcher.OnRecvAddFriendReqCountChanged -= OnAddMeAsFriendRequestsCountChanged;


        Singleton<FriendManager>.Instance.OnNotifyInitFriends -= OnNotifyInitFriends;
        Singleton<FriendManager>.Instance.OnNotifyFriendInfoChanged -= OnNotifyFriendInfoChanged;
        Singleton<FriendManager>.Instance.OnNotifyFriendAddedBy -= OnNotifyFriendAddedBy;
        Singleton<FriendManager>.Instance.OnRemoveFriend -= OnRemoveFriend;
        Singleton<FriendManager>.Instance.OnNotifyFriendRemovedBy -= OnNotifyFriendRemovedBy;
        Singleton<FriendManager>.Instance.OnAcceptAddFriend -= OnAcceptAddFriend;
        Singleton<FriendManager>.Instance.OnNotifyAddFriendAcceptedBy -= OnNotifyAddFriendAcceptedBy;
        Singleton<FriendManager>.Instance.OnAddFriend -= OnAddFriend;
        Singleton<FriendManager>.Instance.OnRejectAddFriend -= OnRejectAddFriend;
        Singleton<FriendManager>.Instance.OnNotifyAddFriendRejectedBy -= OnNotifyAddFriendRejectedBy;
        Singleton<FriendManager>.Instance.OnSearchFriends -= OnSearchFriends;

        Singleton<RoomManager>.Instance.OnAddRoom -= OnAddRoom;
        Singleton<RoomManager>.Instance.OnNotifyAfterRemoveRoom -= OnNotifyAfterRemoveRoom;

        Singleton<BlockManager>.Instance.OnAddBlock -= OnAddBlock;
        Singleton<BlockManager>.Instance.OnNotifyBlockInfoChanged -= OnNotifyBlockInfoChanged;
        Singleton<BlockManager>.Instance.OnNotifyInitBlocks -= OnNotifyInitBlocks;
        Singleton<BlockManager>.Instance.OnRemoveBlock -= OnRemoveBlock;


        Misc.SetActive(m_NoSearchDataHint.gameObject, false);
        Misc.SetActive(m_NoDataHint.gameObject, false);
        // Always takes child 0 because TryRemoveItem unparents that row, which lowers childCount
        // each pass. The loop ends only because every child under the list content is a row
        // registered in _itemsDic.
        while (_listView.content.childCount > 0)
        {
            var item = _listView.content.GetChild(0).GetComponent<UIFriendItem>();
            TryRemoveItem(item.Friend);
        }

        // The base close runs last, after all handlers are detached and all rows are pooled.
        base.DoCloseComplete();
    }

    void OnNotifyAfterRemoveRoom(RoomManager RM)
    {
        RefreshItems(_showFriendState);
    }

    /// <summary>
    /// The results of block add and remove hide the waiting indicator, show a hint only for a code
    /// other than Success, and rebuild the block list from scratch.
    /// </summary>
    void OnRemoveBlock(BlockManager arg1, int Code, Block arg3)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        RefreshBlacks();
    }

    void OnNotifyInitBlocks(BlockManager obj)
    {
        Waiting.Hide();
        RefreshBlacks();
    }

    void OnNotifyBlockInfoChanged(BlockManager arg1, Block arg2)
    {
        Waiting.Hide();
        RefreshBlacks();
    }

    void OnAddBlock(BlockManager arg1, int Code, Block arg3)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        RefreshBlacks();
    }



    public void OnClickClose()
    {
        Close();
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    /// <summary>
    /// Empty input shows a format hint and sends no request. On Success the waiting indicator stays
    /// up until OnSearchFriends hides it. ShowHintAtErrorCode is silent on Success, so only
    /// failures produce a hint here.
    /// </summary>
    public void OnClickSearch()
    {
        var content = _searchCondition.text;
        if (string.IsNullOrEmpty(content))
        {
            HintUtility.ShowHint(Language.InputFormatError);
            return;
        }
        var ec = Singleton<FriendManager>.Instance.SearchFriends(content);
        if (ec == EC.Success)
            Waiting.Show();
        HintUtility.ShowHintAtErrorCode(ec);
    }

    /// <summary>
    /// Returns every search result row to the pool, using the same child-0 drain, with each row
    /// unparented before it is freed.
    /// </summary>
    void Clean()
    {
        while (_results.content.childCount > 0)
        {
            var item = _results.content.GetChild(0).GetComponent<UIFriendSearchResultItem>();
            item.transform.SetParent(null);
            GameObjectPool.Free("Views/Items/UIFriendSearchResultItem", item.gameObject);
        }
    }

    /// <summary>
    /// On success this switches to the search tab, shows the no-result hint when the list is empty,
    /// and rebuilds the result rows. On failure the old results stay and only the error hint
    /// appears.
    /// </summary>
    void OnSearchFriends(FriendManager manager, int errorCode)
    {
        Waiting.Hide();
        if (errorCode == EC.Success)
        {
            m_togSearch.isOn = true;
            Misc.SetActive(m_NoSearchDataHint.gameObject, manager.SearchResults.Count == 0);
            Clean();
            foreach (var result in manager.SearchResults)
            {
                var item = GameObjectPool.Allocate("Views/Items/UIFriendSearchResultItem").GetComponent<UIFriendSearchResultItem>();
                item.SetData(result);
                item.transform.SetParent(_results.content);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.gameObject.SetActive(true);
            }
        }
        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    void OnAddMeAsFriendRequestsCountChanged(int count)
    {
        // The request badge is visible only for a positive count, so a count of 0 hides it.
        addFriendRequestHint.enabled = count > 0;
    }

    void PrivateChanneOnUnreadMsgCountChanged(int count)
    {
        privateChatHint.enabled = count > 0;
    }

    /// <summary>
    /// Only rows that already exist are updated. A change for a friend with no row is ignored.
    /// </summary>
    void OnNotifyFriendInfoChanged(FriendManager manager, Friend friend)
    {
        if (_itemsDic.TryGetValue(friend.FriendId, out UIFriendItem item))
        {
            item.UpdateInfo();
        }
    }

    void OnNotifyFriendAddedBy(FriendManager manager, Friend friend)
    {
        TryAddItem(friend);
    }

    void OnRemoveFriend(FriendManager manager, int errorCode, Friend friend)
    {
        if (errorCode == EC.Success)
        {
            TryRemoveItem(friend);
        }
    }

    void OnNotifyFriendRemovedBy(FriendManager manager, Friend friend)
    {
        TryRemoveItem(friend);
    }

    /// <summary>
    /// UpdateInfo follows TryAddItem because an existing row comes back without new data, and it
    /// must still show the accepted state.
    /// </summary>
    void OnAcceptAddFriend(FriendManager manager, int errorCode, Friend friend)
    {
        if (errorCode == EC.Success)
        {
            var item = TryAddItem(friend);
            item.UpdateInfo();
        }
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    void OnNotifyAddFriendAcceptedBy(FriendManager manager, Friend friend)
    {
        TryAddItem(friend).UpdateInfo();
    }

    /// <summary>
    /// A successful reject removes the requester's row. The waiting indicator is hidden whatever
    /// the result.
    /// </summary>
    void OnRejectAddFriend(FriendManager manager, int errorCode, Friend friend, bool quiet)
    {
        if (errorCode == EC.Success)
        {
            TryRemoveItem(friend);
        }
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    void OnNotifyAddFriendRejectedBy(FriendManager manager, Friend friend, bool quiet)
    {
        TryRemoveItem(friend);
    }

    void OnAddFriend(FriendManager manager, int errorCode, Friend friend)
    {
        if (errorCode == EC.Success)
        {
            TryAddItem(friend);
        }
    }

    /// <summary>
    /// Player info opens only on the friends and requests tabs. For any other state a click does
    /// nothing.
    /// </summary>
    void OnClickItem(UIFriendItem friendItem)
    {
        var friendId = friendItem.Friend.FriendId;
        switch (_showFriendState)
        {
            case FriendState.Normal:
            case FriendState.ExpectAdd:
                var view = UIViewManager.ShowView("UIPlayerInfoView") as UIPlayerInfoView;
                view.Refresh(friendId);
                break;

        }
    }

    /// <summary>
    /// Toggle handlers receive the new isOn value. Acting only on true keeps the off-transition of
    /// the other tab's toggle from running a refresh.
    /// </summary>
    public void OnClickRefreshFriendList(bool refresh)
    {
        if (!refresh)
            return;

        _showFriendState = FriendState.Normal;
        var has = RefreshItems(_showFriendState);
        Misc.SetActive(m_NoDataHint.gameObject, !has);
        if (!has)
            m_NoDataHint.text = Language.NoFriend;
    }

    public void OnClickRefreshBlackList(bool refresh)
    {
        if (!refresh)
            return;

        RefreshBlacks();
    }

    /// <summary>
    /// Rebuilds the block list from BlockManager.Blocks each time, making one fresh pooled
    /// UIBlockItem per entry instead of updating rows in place.
    /// </summary>
    private void RefreshBlacks()
    {
        while (_listBlockView.content.childCount > 0)
        {
            GameObjectPool.Free("Views/Items/UIBlockItem", _listBlockView.content.GetChild(0).gameObject);
        }
        foreach (var item in Singleton<BlockManager>.Instance.Blocks)
        {
            var block = item.Value;
            var view = GameObjectPool.Allocate("Views/Items/UIBlockItem").GetComponent<UIBlockItem>();
            view.SetData(block);
            view.transform.SetParent(_listBlockView.content);
            view.transform.localScale = Vector3.one;
            view.transform.localPosition = Vector3.zero;
            view.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same as the friends tab, but switches the rows to ExpectAdd and uses the no-request text for
    /// the empty hint.
    /// </summary>
    public void OnClickRefreshRequestBeFriendList(bool refresh)
    {
        if (!refresh)
            return;

        _showFriendState = FriendState.ExpectAdd;
        var has = RefreshItems(_showFriendState);
        Misc.SetActive(m_NoDataHint.gameObject, !has);
        if (!has)
            m_NoDataHint.text = Language.NoFriendReq;
    }
}
