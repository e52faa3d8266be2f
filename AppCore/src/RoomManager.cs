/*
 * Keeps the client's copy of the current room in step with the server and turns room messages into
 * events. Start registers one handler for each response and notice type with
 * NetClientServiceManager. Stop unregisters them all and drops Room, so Start must run before any
 * answer can be handled. Request methods only send; their int result says whether the send went
 * out, and the server's verdict arrives later as an error code through the matching On... event.
 * Notices edit members of Room in place and then raise OnNotifyRoomChanged. Create, join, restore
 * and rebuild replace Room with the room object the server sent.
 */
using Common;
using Models;
using Models.Msgs;
using Network;
using System;

namespace AppCore
{
    // 房间管理器
    public class RoomManager : Singleton<RoomManager>
    {
        // 当前所在的房间(不在房间中为null)
        public Room Room { get; private set; }
        // 创建房间应答事件
        public Action<RoomManager, int> OnAddRoom { get; set; }
        // 加入房间应答事件
        public Action<RoomManager, int> OnJoinRoom { get; set; }
        // 邀请应答事件
        public Action<RoomManager, int> OnInvite { get; set; }
        // 离开房间应答事件
        public Action<RoomManager, int> OnLeaveRoom { get; set; }
        // 恢复房间应答事件
        public Action<RoomManager, int> OnRestoreRoom { get; set; }
        // 房间内操作(准备/取消准备/换位/踢人/重建/开始战斗)应答事件
        public Action<RoomManager, int> OnRoomOperation { get; set; }
        // 通知房间被移除之后事件
        public Action<RoomManager> OnNotifyAfterRemoveRoom { get; set; }
        // 通知成员离开房间之前事件(成员, 是否被踢出)
        public Action<RoomManager, RoomMember, bool> OnNotifyBeforeLeaveRoom { get; set; }
        // 通知房间成员有所变更事件(加入/离开/准备/换位/信息/重建)
        public Action<RoomManager> OnNotifyRoomChanged { get; set; }
        // 通知被邀请事件
        public Action<RoomManager, RoomInviteInfo> OnNotifyInvitedBy { get; set; }
        // 通知邀请被拒绝事件
        public Action<RoomManager, RoomRejectInviteInfo> OnNotifyRejectedInviteBy { get; set; }

        public void Start()
        {
            var manager = NetClientServiceManager.Instance;
            // The set of types registered here must match the set Stop unregisters, so that no
            // handler outlives Stop.
            manager.RegisterHandler<AddRoomRspMsg>(HandleAddRoomRspMsg);
            manager.RegisterHandler<JoinRoomRspMsg>(HandleJoinRoomRspMsg);
            manager.RegisterHandler<InviteRoomRspMsg>(HandleInviteRoomRspMsg);
            manager.RegisterHandler<LeaveRoomRspMsg>(HandleLeaveRoomRspMsg);
            manager.RegisterHandler<RestoreRoomRspMsg>(HandleRestoreRoomRspMsg);
            manager.RegisterHandler<NotifyInvitedByRoomMsg>(HandleNotifyInvitedByRoomMsg);
            manager.RegisterHandler<NotifyRejectedInviteByRoomMsg>(HandleNotifyRejectedInviteByRoomMsg);
            manager.RegisterHandler<NotifyJoinRoomMsg>(HandleNotifyJoinRoomMsg);
            manager.RegisterHandler<NotifyLeaveRoomMsg>(HandleNotifyLeaveRoomMsg);
            manager.RegisterHandler<NotifyMakeRoomMemberReadyMsg>(HandleNotifyMakeRoomMemberReadyMsg);
            manager.RegisterHandler<NotifyMakeRoomMemberNotReadyMsg>(HandleNotifyMakeRoomMemberNotReadyMsg);
            manager.RegisterHandler<NotifyMoveToRoomMemberMsg>(HandleNotifyMoveToRoomMemberMsg);
            manager.RegisterHandler<NotifyRoomMemberInfoChangedMsg>(HandleNotifyRoomMemberInfoChangedMsg);
            manager.RegisterHandler<NotifyRebuildRoomMsg>(HandleNotifyRebuildRoomMsg);
            // All six in-room operations report through the single OnRoomOperation event, so its
            // arguments alone do not tell which request was answered.
            manager.RegisterHandler<MakeRoomMemberReadyRspMsg>((s, p) => OnRoomOperation?.Invoke(this, p.GetMessage<MakeRoomMemberReadyRspMsg>().ErrorCode));
            manager.RegisterHandler<MakeRoomMemberNotReadyRspMsg>((s, p) => OnRoomOperation?.Invoke(this, p.GetMessage<MakeRoomMemberNotReadyRspMsg>().ErrorCode));
            manager.RegisterHandler<MoveToRoomMemberRspMsg>((s, p) => OnRoomOperation?.Invoke(this, p.GetMessage<MoveToRoomMemberRspMsg>().ErrorCode));
            manager.RegisterHandler<KickoutRoomMemberRspMsg>((s, p) => OnRoomOperation?.Invoke(this, p.GetMessage<KickoutRoomMemberRspMsg>().ErrorCode));
            manager.RegisterHandler<RebuildRoomRspMsg>((s, p) => OnRoomOperation?.Invoke(this, p.GetMessage<RebuildRoomRspMsg>().ErrorCode));
            manager.RegisterHandler<StartRoomFightRspMsg>((s, p) => OnRoomOperation?.Invoke(this, p.GetMessage<StartRoomFightRspMsg>().ErrorCode));
        }
        public void Stop()
        {
            var manager = NetClientServiceManager.Instance;
            manager.UnregisterHandler<AddRoomRspMsg>();
            manager.UnregisterHandler<JoinRoomRspMsg>();
            manager.UnregisterHandler<InviteRoomRspMsg>();
            manager.UnregisterHandler<LeaveRoomRspMsg>();
            manager.UnregisterHandler<RestoreRoomRspMsg>();
            manager.UnregisterHandler<NotifyInvitedByRoomMsg>();
            manager.UnregisterHandler<NotifyRejectedInviteByRoomMsg>();
            manager.UnregisterHandler<NotifyJoinRoomMsg>();
            manager.UnregisterHandler<NotifyLeaveRoomMsg>();
            manager.UnregisterHandler<NotifyMakeRoomMemberReadyMsg>();
            manager.UnregisterHandler<NotifyMakeRoomMemberNotReadyMsg>();
            manager.UnregisterHandler<NotifyMoveToRoomMemberMsg>();
            manager.UnregisterHandler<NotifyRoomMemberInfoChangedMsg>();
            manager.UnregisterHandler<NotifyRebuildRoomMsg>();
            manager.UnregisterHandler<MakeRoomMemberReadyRspMsg>();
            manager.UnregisterHandler<MakeRoomMemberNotReadyRspMsg>();
            manager.UnregisterHandler<MoveToRoomMemberRspMsg>();
            manager.UnregisterHandler<KickoutRoomMemberRspMsg>();
            manager.UnregisterHandler<RebuildRoomRspMsg>();
            manager.UnregisterHandler<StartRoomFightRspMsg>();

            // Clearing Room here raises no OnNotifyAfterRemoveRoom, unlike RemoveRoom.
            Room = null;
        }

        // 创建房间
        public int AddRoom(string roomScheme, string mapName, RoomOption option)
        {
            var req = new AddRoomReqMsg();
            req.SchemeName = roomScheme;
            req.MapName = mapName;
            req.Option = option;
            // OK here only means the request was handed to the network. The room exists only once
            // HandleAddRoomRspMsg receives ErrorCodes.OK and stores it.
            return Send(ref req);
        }
        // 加入房间(座位由服务器分配)
        public int JoinRoom(long roomId, int union)
        {
            var req = new JoinRoomReqMsg();
            req.RoomId = roomId;
            req.Union = union;
            req.Index = -1;
            return Send(ref req);
        }
        // 邀请玩家加入房间(union/index为-1时由服务器分配)
        public int Invite(int userId, int union, int index)
        {
            var req = new InviteRoomReqMsg();
            req.InvitedUserId = userId;
            req.Union = union;
            req.Index = index;
            return Send(ref req);
        }
        // 拒绝房间邀请
        public int RejectInvite(int userId, long roomId)
        {
            var req = new RejectInviteRoomReqMsg();
            req.UserId = userId;
            req.RoomId = roomId;
            // Start registers no handler for a reply to this request, so the send status is the
            // only result this manager reports for it.
            return Send(ref req);
        }
        // 离开房间
        public int LeaveRoom()
        {
            var req = new LeaveRoomReqMsg();
            return Send(ref req);
        }
        // 恢复房间(断线重连后)
        public int RestoreRoom()
        {
            var req = new RestoreRoomReqMsg();
            return Send(ref req);
        }

        // 准备
        public int Ready()
        {
            var req = new MakeRoomMemberReadyReqMsg();
            return Send(ref req);
        }
        // 取消准备
        public int NotReady()
        {
            var req = new MakeRoomMemberNotReadyReqMsg();
            return Send(ref req);
        }
        // 换到另一个空座位(union为队伍标记, index为队伍中的位置)
        public int MoveTo(int union, int index)
        {
            var req = new MoveToRoomMemberReqMsg();
            req.Union = union;
            req.Index = index;
            return Send(ref req);
        }
        // 房主踢出成员
        public int Kickout(int userId)
        {
            var req = new KickoutRoomMemberReqMsg();
            req.KickedoutUserId = userId;
            return Send(ref req);
        }
        // 房主重建房间
        public int Rebuild()
        {
            var req = new RebuildRoomReqMsg();
            return Send(ref req);
        }
        // 房主开始房间的战斗
        public int StartFight()
        {
            var req = new StartRoomFightReqMsg();
            return Send(ref req);
        }

        private static int Send<TMsg>(ref TMsg req) where TMsg : struct
        {
            // Turns the send status into an error code: false from NetClientServiceManager.Send
            // becomes ErrorCodes.NetworkError, and true becomes ErrorCodes.OK.
            if(!NetClientServiceManager.Instance.Send(ref req))
                return ErrorCodes.NetworkError;
            else
                return ErrorCodes.OK;
        }
        private void SetRoom(Room room)
        {
            // Init runs before the room is stored, so Room never exposes a room that has not been
            // initialised.
            room.Init();
            Room = room;
        }
        private void RemoveRoom()
        {
            // Room is cleared before the event fires, so subscribers already see the manager as
            // out of any room.
            Room = null;
            OnNotifyAfterRemoveRoom?.Invoke(this);
        }
        private RoomMember GetMember(int userId)
        {
            // User id 0 always gives null, and so does any id while not in a room.
            return userId != 0 ? Room?.GetMemberByUserId(userId) : null;
        }

        private void HandleAddRoomRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<AddRoomRspMsg>();
            // Room is replaced only on success. The event fires either way and carries the
            // server's code.
            if(msg.ErrorCode == ErrorCodes.OK)
                SetRoom(msg.Room);
            OnAddRoom?.Invoke(this, msg.ErrorCode);
        }
        private void HandleJoinRoomRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<JoinRoomRspMsg>();
            if(msg.ErrorCode == ErrorCodes.OK)
                SetRoom(msg.Room);
            OnJoinRoom?.Invoke(this, msg.ErrorCode);
        }
        private void HandleInviteRoomRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<InviteRoomRspMsg>();
            OnInvite?.Invoke(this, msg.ErrorCode);
        }
        private void HandleLeaveRoomRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<LeaveRoomRspMsg>();
            // The Room check stops RemoveRoom and its event from running twice when the room is
            // already gone, for example after a leave notice about this user removed it first.
            if(msg.ErrorCode == ErrorCodes.OK && Room != null)
                RemoveRoom();
            OnLeaveRoom?.Invoke(this, msg.ErrorCode);
        }
        private void HandleRestoreRoomRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<RestoreRoomRspMsg>();
            if(msg.ErrorCode == ErrorCodes.OK)
                SetRoom(msg.Room);
            else if(Room != null)
                RemoveRoom();   // 服务器上已没有该房间
            OnRestoreRoom?.Invoke(this, msg.ErrorCode);
        }
        private void HandleNotifyInvitedByRoomMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyInvitedByRoomMsg>();
            // The invitation is only passed on and is not stored, so a listener must keep the
            // RoomInviteInfo itself if it needs it later.
            OnNotifyInvitedBy?.Invoke(this, msg.Info);
        }
        private void HandleNotifyRejectedInviteByRoomMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyRejectedInviteByRoomMsg>();
            OnNotifyRejectedInviteBy?.Invoke(this, msg.Info);
        }
        private void HandleNotifyJoinRoomMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyJoinRoomMsg>();
            // The joiner is found by team and seat index rather than by user id, because no member
            // holds their id yet. With no room, or an index that matches no seat, the notice is
            // dropped without an event.
            var member = Room?.GetTeam(msg.TeamIndex)?.GetMember(msg.MemberIndex);
            if(member != null)
            {
                member.UserId = msg.UserId;
                member.Info = msg.Info;
                member.IsOwner = msg.IsOwner;
                member.State = msg.State;
                // Fills the empty seat with the server's view of the joiner, including the owner
                // flag and ready state.
                OnNotifyRoomChanged?.Invoke(this);
            }
        }
        private void HandleNotifyLeaveRoomMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyLeaveRoomMsg>();
            var member = GetMember(msg.UserId);
            if(member == null)
                return;
            // Fired before any change, so subscribers can still read the leaving member's data and
            // see whether they were kicked.
            OnNotifyBeforeLeaveRoom?.Invoke(this, member, msg.Kickedout);
            // When the leaver is this player, the whole room is dropped instead of one seat being
            // cleared, and no OnNotifyRoomChanged follows.
            if(msg.UserId == PlayerManager.MyUserId)
            {
                RemoveRoom();
                return;
            }
            // After the seat is freed, the member named by OwnerUserId is marked owner. If
            // OwnerUserId is 0 or matches no member, no owner flag is set.
            member.Clear();
            var owner = GetMember(msg.OwnerUserId);
            if(owner != null)
                owner.IsOwner = true;
            OnNotifyRoomChanged?.Invoke(this);
        }
        private void HandleNotifyMakeRoomMemberReadyMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyMakeRoomMemberReadyMsg>();
            SetMemberState(msg.UserId, RoomMemberState.Ready);
        }
        private void HandleNotifyMakeRoomMemberNotReadyMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyMakeRoomMemberNotReadyMsg>();
            SetMemberState(msg.UserId, RoomMemberState.NotReady);
        }
        private void SetMemberState(int userId, RoomMemberState state)
        {
            // Shared by the ready and not-ready notices. An unknown user id changes nothing and
            // raises no event.
            var member = GetMember(userId);
            if(member != null)
            {
                member.State = state;
                OnNotifyRoomChanged?.Invoke(this);
            }
        }
        private void HandleNotifyMoveToRoomMemberMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyMoveToRoomMemberMsg>();
            var from = Room?.GetTeam(msg.FromTeamIndex)?.GetMember(msg.FromMemberIndex);
            var to = Room?.GetTeam(msg.ToTeamIndex)?.GetMember(msg.ToMemberIndex);
            // Both seats must exist, or the notice is ignored.
            if(from != null && to != null)
            {
                // Order matters: the target seat copies the source's data before the source seat
                // is cleared.
                to.CopyFrom(from);
                from.Clear();
                OnNotifyRoomChanged?.Invoke(this);
            }
        }
        private void HandleNotifyRoomMemberInfoChangedMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyRoomMemberInfoChangedMsg>();
            var member = GetMember(msg.UserId);
            if(member != null)
            {
                // Only Info is updated; the seat, state and owner flag stay as they were.
                member.Info = msg.Info;
                OnNotifyRoomChanged?.Invoke(this);
            }
        }
        private void HandleNotifyRebuildRoomMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyRebuildRoomMsg>();
            // Unlike the other notices, this one replaces Room without checking for a current
            // room, so a rebuild notice that arrives while not in a room still sets one.
            SetRoom(msg.Room);
            OnNotifyRoomChanged?.Invoke(this);
        }
    }
}
