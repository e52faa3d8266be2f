/*
 * Lets the player search for other players and lists the matches as UIFriendSearchResultItem rows
 * in a scroll view. A search starts in OnClickSearch, which shows a waiting indicator once the
 * request is accepted. The answer arrives through FriendManager's OnSearchFriends event, whose
 * handler hides the indicator and rebuilds the list. Both handlers are added when the view starts
 * opening and removed when it finishes closing, so reopening does not stack them.
 */
using AppCore;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class UIAddFriendView : UIBaseView
{
    public const string VIEW_NAME = "UIAddFriendView";
    [SerializeField]
    private InputField _searchCondition;
    [SerializeField]
    private ScrollRect _results;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        Singleton<FriendManager>.Instance.OnSearchFriends += OnSearchFriends;
        Singleton<FriendManager>.Instance.OnAddFriend += OnAddFriend;
    }

    protected override void DoCloseComplete()
    {
        Singleton<FriendManager>.Instance.OnSearchFriends -= OnSearchFriends;
        Singleton<FriendManager>.Instance.OnAddFriend -= OnAddFriend;
        base.DoCloseComplete();
    }

    /// <summary>
    /// Returns every current result row to the pool under the same path used to allocate it; it
    /// always takes child 0 because detaching a row shrinks the count.
    /// </summary>
    private void Clean()
    {
        while (_results.content.childCount > 0)
        {
            var item = _results.content.GetChild(0).GetComponent<UIFriendSearchResultItem>();
            item.transform.SetParent(null);
            GameObjectPool.Free("Views/Items/UIFriendSearchResultItem", item.gameObject);
        }
    }

    private void OnSearchFriends(FriendManager manager, int errorCode)
    {
        Waiting.Hide();
        if (errorCode == ErrorCodes.OK)
        {
            Clean();
            foreach (var result in manager.SearchResults)
            {
                // Each row is allocated inactive, then parented and reset to zero position and
                // unit scale before it is activated.
                var item = GameObjectPool.Allocate("Views/Items/UIFriendSearchResultItem", false).GetComponent<UIFriendSearchResultItem>();
                item.SetData(result);
                item.transform.SetParent(_results.content);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.gameObject.SetActive(true);
            }
        }

        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    private void OnAddFriend(FriendManager manager, int errorCode, Models.Friend friend)
    {
        Waiting.Hide();

        if (errorCode == ErrorCodes.OK)
        {
            HintUtility.ShowHint(Language.AddFriendReqSent);
            return;
        }

        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    public void OnClickSearch()
    {
        var condition = _searchCondition.text;
        // Empty input is rejected before any request is made.
        if (string.IsNullOrEmpty(condition))
        {
            HintUtility.ShowHint(Language.InputFormatError);
            return;
        }

        var errorCode = Singleton<FriendManager>.Instance.SearchFriends(condition);
        if (errorCode == ErrorCodes.OK)
        {
            Waiting.Show();
        }
        HintUtility.ShowHintAtErrorCode(errorCode);
    }
}
