/*
 * Shows the current room and sends this member's room actions. Opening subscribes to room and
 * fight events, refreshes, and joins the voice room; closing unsubscribes. Refresh writes one seat
 * text per member in Room.Foreach order, blanks the rest, and shows Start to the owner or Ready to
 * everyone else. Seat numbers from buttons count from 1 in that same order, and SeatAt turns them
 * back into members. Replies to room actions arrive as codes and are shown as hints.
 */
using AppCore;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 房间界面：座位上的成员、准备状态；房主开始战斗、踢人、重建，成员准备/取消准备，换座位，离开、邀请好友。
/// 座位号从1开始，按队伍、成员顺序，与 Seat1..SeatN 一致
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
        manager.OnLeaveRoom += OnReply;
        manager.OnRoomOperation += OnReply;
        FightManager.Instance.OnNotifyStartFight += OnNotifyStartFight;
        Refresh();
        // With no room, a null voice name is passed.
        GVoice.GetInstance().EnterRoom(manager.Room?.VoiceName);
    }

    protected override void DoCloseStart()
    {
        var manager = RoomManager.Instance;
        manager.OnNotifyRoomChanged -= OnRoomChanged;
        manager.OnNotifyAfterRemoveRoom -= OnRoomRemoved;
        manager.OnLeaveRoom -= OnReply;
        manager.OnRoomOperation -= OnReply;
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
        // The callback returns true so that every member is visited; members beyond the last seat
        // text are not shown.
        room.Foreach((member) =>
        {
            if (index < seats.Length)
            {
                // An empty seat shows nothing. Otherwise the text is the nickname followed by the
                // owner and ready marks, so a ready owner gets both marks.
                seats[index++].text = member.State == RoomMemberState.Empty ? string.Empty
                    : member.Info?.NickName + (member.IsOwner ? STR_OWNER : "") + (member.State == RoomMemberState.Ready ? STR_READY : "");
            }
            return true;
        });
        // Blanks the leftover seats, so a seat freed since the last refresh does not keep an old
        // name.
        for (; index < seats.Length; index++)
        {
            seats[index].text = string.Empty;
        }
        var isOwner = IsOwner(room);
        Misc.SetActive(startButton, isOwner);
        Misc.SetActive(readyButton, !isOwner);
    }

    // 房主开始：能直接开战的房间(自定义)开始战斗，只能匹配的房间(段位、休闲)开始匹配
    public void OnClickStart()
    {
        var scheme = RoomManager.Instance.Room?.Scheme;
        // Starts the fight directly unless the scheme can match but cannot fight. A room with no
        // scheme, or no room at all, also goes to StartFight.
        if (scheme == null || scheme.CanFight || !scheme.CanMatch)
        {
            HintUtility.ShowHintAtErrorCode(RoomManager.Instance.StartFight());
            return;
        }
        var code = FightMatchManager.Instance.StartMatch();
        HintUtility.ShowHintAtErrorCode(code);
        // 匹配界面由 Main.OnNotifyStartMatch 打开, 应答到达时 Main.OnStartMatch 隐藏等待
        if (code == ErrorCodes.OK)
        {
            Waiting.Show();
        }
    }

    // 成员准备/取消准备
    public void OnClickReady()
    {
        var me = RoomManager.Instance.Room?.GetMemberByUserId(PlayerManager.MyUserId);
        if (me == null)
        {
            return;
        }
        // Toggles the state: a ready member cancels, and a member in any other state becomes
        // ready.
        HintUtility.ShowHintAtErrorCode(me.State == RoomMemberState.Ready ? RoomManager.Instance.NotReady() : RoomManager.Instance.Ready());
    }

    // 换到某个空座位
    public void OnClickMoveTo(int seat)
    {
        var member = SeatAt(seat);
        if (member != null)
        {
            // The target is given by the seat member's team union and its index within that team.
            HintUtility.ShowHintAtErrorCode(RoomManager.Instance.MoveTo(member.Team.Union, member.Index));
        }
    }

    // 房主踢出某个座位上的成员
    public void OnClickKick(int seat)
    {
        var member = SeatAt(seat);
        if (member != null)
        {
            HintUtility.ShowHintAtErrorCode(RoomManager.Instance.Kickout(member.UserId));
        }
    }

    // 房主重建房间
    public void OnClickRebuild()
    {
        HintUtility.ShowHintAtErrorCode(RoomManager.Instance.Rebuild());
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

    private static RoomMember SeatAt(int seat)
    {
        RoomMember found = null;
        RoomManager.Instance.Room?.Foreach((member) =>
        {
            // Counts seat down once per member, so seat 3 picks the third member and then stops. A
            // seat of 0 or below stops after the first member, and a seat past the last member
            // visits all; both cases return null.
            if (--seat == 0)
            {
                found = member;
            }
            return seat > 0;
        });
        return found;
    }

    private void OnRoomChanged(RoomManager manager)
    {
        Refresh();
    }

    private void OnRoomRemoved(RoomManager manager)
    {
        // Leaves the voice room before closing, because DoCloseStart does not do so.
        GVoice.GetInstance().QuitRoom();
        Close();
    }

    // 离开及房间内操作的应答：错误码作为提示
    private void OnReply(RoomManager manager, int code)
    {
        HintUtility.ShowHintAtErrorCode(code);
    }

    // 战斗开始时关闭，结算后由结果界面重新打开
    private void OnNotifyStartFight(FightManager manager)
    {
        Close();
    }
}
