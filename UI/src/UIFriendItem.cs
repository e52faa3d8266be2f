using AppCore;
using BaseTypes;
using Common;
using DG.Tweening;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIFriendItem : MonoBehaviour
{
    #region 常量
    public const string RES_PATH = "Views/Items/UIFriendItem";
    #endregion

    #region 内部类
    protected class WaitForEnterRoom : CustomYieldInstruction
    {
        public override bool keepWaiting
        {
            get
            {
                return Singleton<RoomManager>.Instance.Room == null;
            }
        }
    }
    #endregion 内部类

    #region 属性

    public event Action<UIFriendItem> OnClick;
    public Friend Friend { get; private set; }
    #endregion

    #region 私有字段
    [SerializeField]
    HeadIcon _headIcon;

    [SerializeField]
    Text _status;

    [SerializeField]
    Text _nickname;

    [SerializeField]
    Text _unreadCount;

    [SerializeField]
    SexToggle _SexToggle;
 
    [SerializeField]
    Text _Time;

    [SerializeField]
    Button m_btnAccept;

    [SerializeField]
    Button m_btnReject;

    FriendState _showFriendState;
    #endregion
    public Button m_btnInvite;


    #region 公共方法
    public void SetData(Friend friend, FriendState showState)
    {
        PrivateChatChannel channel = (PrivateChatChannel)Singleton<ChatController>.Instance.GetChatChannel(ChatType.Player);
        var session = channel.GetSession(friend.FriendId);
        if (session != null)
        {
            session.OnUnreadMsgCountChangedEvent += this.OnUnreadMsgCountChanged;
            OnUnreadMsgCountChanged(session.UnreadMsgCount);
        }
        else
        {
            channel.OnAddSession += this.Channel_OnAddSession;
            OnUnreadMsgCountChanged(0);
        }

        this.Friend = friend;
        this.SetShowFriendState(showState);
        UpdateInfo();
    }

    public void Clean()
    {
        PrivateChatChannel channel = (PrivateChatChannel)Singleton<ChatController>.Instance.GetChatChannel(ChatType.Player);
        channel.OnAddSession -= Channel_OnAddSession;

        var session = channel.GetSession(Friend.FriendId);
        if (session != null)
        {
            session.OnUnreadMsgCountChangedEvent -= OnUnreadMsgCountChanged;
        }
    }

    public void SetShowFriendState(FriendState showState)
    {
        this._showFriendState = showState;
    }
    /// <summary>
    /// 返回是否显示
    /// </summary>
    /// <returns></returns>
    public bool UpdateInfo()
    {
        bool isShow = Friend.State == _showFriendState;
        Misc.SetActive(m_btnInvite.gameObject, Friend.State == FriendState.Normal && !Friend.Info.IsFighting && Friend.Info.IsOnline && !Friend.Info.InRoom && Singleton<RoomManager>.Instance.Room != null);

        gameObject.SetActive(isShow);
        Misc.SetActive(m_btnAccept.gameObject, Friend.State == FriendState.ExpectAdd);
        Misc.SetActive(m_btnReject.gameObject, Friend.State == FriendState.ExpectAdd);
        Misc.SetActive(_status.gameObject, Friend.State == FriendState.Normal);
        Misc.SetActive(_Time.gameObject, Friend.State == FriendState.Normal && !Friend.Info.IsOnline);
        _headIcon.Refresh(Friend.Info.HeadIcon);
        _nickname.text = Friend.Info.NickName;

        if (Friend.Info.IsOnline)
            transform.SetSiblingIndex(0);

        _SexToggle.Refresh(Friend.Info.Sex);


        if (Friend.Info.IsOnline)
        {
            _status.text = Language.Online;
            if(Friend.Info.InRoom)
            {
                _status.text = Language.InRoom;
            }
            if (Friend.Info.IsFighting)
            {
                _status.text = Language.Gaming;
            }
        }
        else
        {
            _status.text = Language.Offline;
        }

        if (Friend.Info.DaysAgoLogin < 1)
            _Time.text = Language.Today;
        else
            _Time.text = string.Format(Language.AgoDay, Mathf.RoundToInt(Friend.Info.DaysAgoLogin));

        return isShow;
    }

    public void OnClickItem()
    {
        OnClick?.Invoke(this);
    }

    /// <summary>
    /// 加入队伍
    /// </summary>
    public void OnClickJoinTeam()
    {
        var itemType = this.Friend.Info.OperatingSystem.ToClientDeviceType();
        if(Singleton<LiveController>.Instance.OperatingSystem.ToClientDeviceType() != itemType)
        {
            HintUtility.ShowHint(Language.CantMathDifferentSystem);
            return;
        }

        var cresult = Singleton<RoomManager>.Instance.Invite(Friend.FriendId, -1, -1);
        if (cresult == ErrorCodes.OK)
        {
            Waiting.Show();
        }
        HintUtility.ShowHintAtErrorCode(cresult);
    }
    /// <summary>
    /// 接受加好友
    /// </summary>
    public void OnClickAccept()
    {
        var cresult = Singleton<FriendManager>.Instance.AcceptAddFriend(Friend.FriendId);
        if (cresult == ErrorCodes.OK)
        {
            Waiting.Show();
        }
        HintUtility.ShowHintAtErrorCode(cresult);
    }

    /// <summary>
    /// 拒绝加好友
    /// </summary>
    public void OnClickReject()
    {
        var cresult = Singleton<FriendManager>.Instance.RejectAddFriend(Friend.FriendId,false);
        if (cresult == ErrorCodes.OK)
        {
            Waiting.Show();
        }
        HintUtility.ShowHintAtErrorCode(cresult);
    }
    #endregion

    void OnUnreadMsgCountChanged(int unread)
    {
        if(unread >0)
        {
            _unreadCount.text = unread.ToString();
            _unreadCount.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            _unreadCount.transform.parent.gameObject.SetActive(false);
        }
    }

    private void Channel_OnAddSession(PrivateChatChannel.FriendSession session)
    {
        if (this.Friend.FriendId == session.FriendId)
        {
            session.OnUnreadMsgCountChangedEvent += OnUnreadMsgCountChanged;
            OnUnreadMsgCountChanged(session.UnreadMsgCount);
        }
    }
}
