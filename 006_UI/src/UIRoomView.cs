using AppCore;
using Models;
using Models.Msgs;
using Network;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 房间界面：座位上的成员、准备状态；房主开始战斗，成员准备/取消准备，离开、邀请好友
/// </summary>
public class UIRoomView : UIBaseView
{
    public const string VIEW_NAME = "UIRoomView";

    private const string STR_OWNER = "（房主）";
    private const string STR_READY = "（已准备）";

    [SerializeField]
    private Text roomTitle;
    // 每个座位一个，按队伍、成员顺序
    [SerializeField]
    private Text[] seats;
    [SerializeField]
    private GameObject startButton;
    [SerializeField]
    private GameObject readyButton;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        var manager = RoomManager.Instance;
        manager.OnNotifyRoomChanged += OnRoomChanged;
        manager.OnNotifyAfterRemoveRoom += OnRoomRemoved;
        manager.OnLeaveRoom += OnLeaveRoom;
        FightManager.Instance.OnNotifyStartFight += OnNotifyStartFight;
        Refresh();
        GVoice.GetInstance().EnterRoom(manager.Room?.VoiceName);
    }

    protected override void DoCloseStart()
    {
        var manager = RoomManager.Instance;
        manager.OnNotifyRoomChanged -= OnRoomChanged;
        manager.OnNotifyAfterRemoveRoom -= OnRoomRemoved;
        manager.OnLeaveRoom -= OnLeaveRoom;
        FightManager.Instance.OnNotifyStartFight -= OnNotifyStartFight;
        base.DoCloseStart();
    }

    public override void Refresh()
    {
        base.Refresh();
        var room = RoomManager.Instance.Room;
        if (room == null)
        {
            return;
        }
        var map = room.Map;
        roomTitle.text = map != null ? map.Title : room.MapName;
        var index = 0;
        room.Foreach((member) =>
        {
            if (index < seats.Length)
            {
                seats[index++].text = member.State == RoomMemberState.Empty ? string.Empty
                    : member.Info?.NickName + (member.IsOwner ? STR_OWNER : "") + (member.State == RoomMemberState.Ready ? STR_READY : "");
            }
            return true;
        });
        for (; index < seats.Length; index++)
        {
            seats[index].text = string.Empty;
        }
        var isOwner = IsOwner(room);
        Misc.SetActive(startButton, isOwner);
        Misc.SetActive(readyButton, !isOwner);
    }

    // 房主开始战斗
    public void OnClickStart()
    {
        var req = new StartRoomFightReqMsg();
        HintUtility.ShowHintAtErrorCode(Send(ref req));
    }

    // 成员准备/取消准备
    public void OnClickReady()
    {
        var me = RoomManager.Instance.Room?.GetMemberByUserId(PlayerManager.MyUserId);
        if (me == null)
        {
            return;
        }
        if (me.State == RoomMemberState.Ready)
        {
            var req = new MakeRoomMemberNotReadyReqMsg();
            HintUtility.ShowHintAtErrorCode(Send(ref req));
        }
        else
        {
            var req = new MakeRoomMemberReadyReqMsg();
            HintUtility.ShowHintAtErrorCode(Send(ref req));
        }
    }

    public void OnClickLeave()
    {
        HintUtility.ShowHintAtErrorCode(RoomManager.Instance.LeaveRoom());
    }

    public void OnClickInvite()
    {
        UIViewManager.ShowView(UIFriendView.VIEW_NAME);
    }

    private static bool IsOwner(Room room)
    {
        var owner = room.Owner;
        return owner != null && owner.UserId == PlayerManager.MyUserId;
    }

    // RoomManager 尚无准备、开始战斗的方法，直接发送请求
    private static int Send<TMsg>(ref TMsg req) where TMsg : struct
    {
        return NetClientServiceManager.Instance.Send(ref req) ? ErrorCodes.OK : ErrorCodes.NetworkError;
    }

    private void OnRoomChanged(RoomManager manager)
    {
        Refresh();
    }

    private void OnRoomRemoved(RoomManager manager)
    {
        GVoice.GetInstance().QuitRoom();
        Close();
    }

    private void OnLeaveRoom(RoomManager manager, int code)
    {
        HintUtility.ShowHintAtErrorCode(code);
    }

    // 战斗开始时关闭，结算后由结果界面重新打开
    private void OnNotifyStartFight(FightManager manager)
    {
        Close();
    }
}
