using AppCore;
using Common;
using Models;
using Network;
using UnityEngine;
using UnityEngine.UI;

public class UIFriendSearchResultItem : MonoBehaviour
{
    public const string RES_PATH = "Views/Items/UIFriendSearchResultItem";

    public FriendSearchResult FriendSearchResult { get; private set; }

    #region 私有字段

    [SerializeField]
    HeadIcon _headIcon;

    [SerializeField]
    Text _userId;

    [SerializeField]
    Text _nickname;
    #endregion

    #region 公共方法
    public void SetData(FriendSearchResult friendSearch)
    {
        this.FriendSearchResult = friendSearch;
        _headIcon.Refresh(friendSearch.HeadIcon);
        _userId.text = friendSearch.UserId.ToString();
        _nickname.text = friendSearch.NickName;
    }
    #endregion
    public void OnClickHeadIcon()
    {
        var viewPlayerInfoPage = UIViewManager.ShowView("UIPlayerInfoView", null, null, false) as UIPlayerInfoView;
        viewPlayerInfoPage.Refresh(FriendSearchResult.UserId);
    }

    public void OnClickAdd()
    {
        var cresult = Singleton<FriendManager>.Instance.AddFriend(FriendSearchResult.UserId);
        if (cresult == ErrorCodes.OK)
        {
            Waiting.Show();
        }
        HintUtility.ShowHintAtErrorCode(cresult);
    }
}
