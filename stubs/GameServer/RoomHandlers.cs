// Stand-in for the game server: rooms (create, invite, join, reject, leave, ready, seats, kick, rebuild, start, restore) and room chat.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using Models;
using Models.Msgs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class World
    {
        /// <summary>Open rooms by id; a room ends when its last member leaves.</summary>
        public readonly Dictionary<long, Room> Rooms = new Dictionary<long, Room>();
        private long _lastRoomId = 100000;

        public long NewRoomId() => ++_lastRoomId;

        /// <summary>The room a player is seated in (online or dropped), or null.</summary>
        public Room RoomOf(int userId) => userId == 0 ? null : Rooms.Values.FirstOrDefault(r => r.GetMemberByUserId(userId) != null);
    }

    /// <summary>
    /// Rooms take their teams and seats from RoomSchemes.json; a scheme's CanFight says whether the owner may start the
    /// room's fight. The owner counts as ready; a dropped member keeps the seat (restored on reconnect) but not the ready.
    /// </summary>
    public class RoomHandlers
    {
        private readonly Server _server;
        private readonly Dictionary<string, RoomScheme> _schemes;
        private readonly HashSet<string> _maps;
        private World World => _server.World;

        public RoomHandlers(Server server, string configDir)
        {
            _server = server;
            _schemes = JsonConvert.DeserializeObject<Dictionary<string, RoomScheme>>(File.ReadAllText(Path.Combine(configDir, "RoomSchemes.json")));
            _maps = new HashSet<string>(JObject.Parse(File.ReadAllText(Path.Combine(configDir, "Maps.json"))).Properties().Select(p => p.Name));
            var agent = server.Agent;
            agent.On<AddRoomReqMsg>(AddRoom);
            agent.On<JoinRoomReqMsg>(Join);
            agent.On<InviteRoomReqMsg>(Invite);
            agent.On<RejectInviteRoomReqMsg>(RejectInvite);
            agent.On<LeaveRoomReqMsg>((s, m) => s.Send(new LeaveRoomRspMsg { ErrorCode = Leave(s) }));
            agent.On<MakeRoomMemberReadyReqMsg>((s, m) => s.Send(new MakeRoomMemberReadyRspMsg { ErrorCode = SetReady(s, RoomMemberState.Ready) }));
            agent.On<MakeRoomMemberNotReadyReqMsg>((s, m) => s.Send(new MakeRoomMemberNotReadyRspMsg { ErrorCode = SetReady(s, RoomMemberState.NotReady) }));
            agent.On<MoveToRoomMemberReqMsg>((s, m) => s.Send(new MoveToRoomMemberRspMsg { ErrorCode = MoveTo(s, m.Union, m.Index) }));
            agent.On<KickoutRoomMemberReqMsg>((s, m) => s.Send(new KickoutRoomMemberRspMsg { ErrorCode = Kickout(s, m.KickedoutUserId) }));
            agent.On<RebuildRoomReqMsg>((s, m) => s.Send(new RebuildRoomRspMsg { ErrorCode = Rebuild(s) }));
            agent.On<StartRoomFightReqMsg>(StartRoomFight);
            agent.On<RestoreRoomReqMsg>(RestoreRoom);
            agent.On<SendChatToRoomMsg>(SendChat);
            agent.OnClosed += Dropped;
            World.OnPlayerInfoChanged += InfoChanged;
        }

        private void AddRoom(Session s, AddRoomReqMsg m)
        {
            RoomScheme scheme = null;
            int error = s.Player == null ? EC.RoleNotExists
                : World.RoomOf(s.Player.UserId) != null ? EC.MemberExists
                : !_schemes.TryGetValue(m.SchemeName ?? "", out scheme) || !_maps.Contains(m.MapName ?? "") ? EC.InvalidArg
                : EC.Success;
            Room room = null;
            if (error == EC.Success)
            {
                room = new Room(scheme.TeamCount, scheme.MemberCountPerTeam) { Id = World.NewRoomId(), SchemeName = m.SchemeName, MapName = m.MapName, Option = m.Option };
                room.VoiceName = "room" + room.Id;
                Seat(room.GetJoinableMember(), s.Player, true);
                World.Rooms.Add(room.Id, room);
                Logger.Instance.LogInfo("room {0} ({1}, {2}) by {3}", room.Id, room.SchemeName, room.MapName, s.Player.UserId);
            }
            s.Send(new AddRoomRspMsg { ErrorCode = error, Room = room });
        }

        /// <summary>Union -1 takes the first free seat of the room, Index -1 the first free seat of that team.</summary>
        private void Join(Session s, JoinRoomReqMsg m)
        {
            World.Rooms.TryGetValue(m.RoomId, out var room);
            RoomMember seat = null;
            int error = s.Player == null ? EC.RoleNotExists
                : World.RoomOf(s.Player.UserId) != null ? EC.MemberExists
                : FindSeat(room, m.Union, m.Index, out seat);
            if (error == EC.Success)
            {
                Seat(seat, s.Player, false);
            }
            s.Send(new JoinRoomRspMsg { ErrorCode = error, Room = error == EC.Success ? room : null });
            if (error == EC.Success)
            {
                Broadcast(room, new NotifyJoinRoomMsg { TeamIndex = seat.Team.Index, MemberIndex = seat.Index, UserId = seat.UserId, Info = seat.Info, IsOwner = false, State = seat.State }, seat.UserId);
            }
        }

        /// <summary>Any online player may be invited; the seat offered must be free now.</summary>
        private void Invite(Session s, InviteRoomReqMsg m)
        {
            var room = RoomOf(s, out _);
            var invited = World.SessionOf(m.InvitedUserId);
            int error = room == null ? EC.NotFoundRoom
                : m.InvitedUserId == 0 || room.GetMemberByUserId(m.InvitedUserId) != null ? EC.MemberExists
                : invited == null ? EC.FriendOffline
                : FindSeat(room, m.Union, m.Index, out _);
            if (error == EC.Success)
            {
                invited.Send(new NotifyInvitedByRoomMsg { Info = new RoomInviteInfo { UserId = s.Player.UserId, NickName = s.Player.NickName, RoomId = room.Id, MapName = room.MapName, Union = m.Union, Index = m.Index } });
            }
            s.Send(new InviteRoomRspMsg { ErrorCode = error });
        }

        /// <summary>The inviter (m.UserId) hears who turned the invitation down.</summary>
        private void RejectInvite(Session s, RejectInviteRoomReqMsg m)
        {
            int error = s.Player == null ? EC.RoleNotExists : World.Rooms.ContainsKey(m.RoomId) ? EC.Success : EC.NotFoundRoom;
            if (error == EC.Success)
            {
                World.SessionOf(m.UserId)?.Send(new NotifyRejectedInviteByRoomMsg { Info = new RoomRejectInviteInfo { UserId = s.Player.UserId, NickName = s.Player.NickName, RoomId = m.RoomId } });
            }
            s.Send(new RejectInviteRoomRspMsg { ErrorCode = error });
        }

        private int Leave(Session s)
        {
            var room = RoomOf(s, out var me);
            if (room == null)
            {
                return EC.NotFoundRoom;
            }
            Remove(room, me, false);
            return EC.Success;
        }

        private int Kickout(Session s, int userId)
        {
            var room = RoomOf(s, out var me);
            var member = userId == 0 ? null : room?.GetMemberByUserId(userId);
            int error = room == null ? EC.NotFoundRoom : !me.IsOwner ? EC.IsNotRoomOwner : member == null || member == me ? EC.InvalidArg : EC.Success;
            if (error == EC.Success)
            {
                Remove(room, member, true);
            }
            return error;
        }

        /// <summary>Takes a member out: the others (and a kicked member) are told; ownership passes to the first member left; the last one out ends the room.</summary>
        private void Remove(Room room, RoomMember member, bool kickedout)
        {
            int userId = member.UserId;
            bool wasOwner = member.IsOwner;
            member.Clear();
            var owner = wasOwner ? room.GetFirstJoinedMember() : room.Owner;
            var notify = new NotifyLeaveRoomMsg { UserId = userId, OwnerUserId = owner?.UserId ?? 0, Kickedout = kickedout };
            Broadcast(room, notify);
            if (kickedout)
            {
                World.SessionOf(userId)?.Send(notify);
            }
            if (owner == null)
            {
                World.Rooms.Remove(room.Id);
            }
            else if (wasOwner)
            {
                // 新房主视为已准备
                owner.IsOwner = true;
                owner.State = RoomMemberState.Ready;
                Broadcast(room, new NotifyMakeRoomMemberReadyMsg { UserId = owner.UserId });
            }
        }

        /// <summary>The owner is always ready; others switch between ready and not ready.</summary>
        private int SetReady(Session s, RoomMemberState state)
        {
            var room = RoomOf(s, out var me);
            int error = room == null ? EC.NotFoundRoom
                : me.State == state ? (state == RoomMemberState.Ready ? EC.MustBeNotReady : EC.MustBeReady)
                : me.IsOwner ? EC.InvalidOperation
                : EC.Success;
            if (error == EC.Success)
            {
                me.State = state;
                if (state == RoomMemberState.Ready)
                {
                    Broadcast(room, new NotifyMakeRoomMemberReadyMsg { UserId = me.UserId });
                }
                else
                {
                    Broadcast(room, new NotifyMakeRoomMemberNotReadyMsg { UserId = me.UserId });
                }
            }
            return error;
        }

        /// <summary>A ready member cancels the ready before changing seats.</summary>
        private int MoveTo(Session s, int union, int index)
        {
            var room = RoomOf(s, out var me);
            RoomMember seat = null;
            int error = room == null ? EC.NotFoundRoom
                : me.State == RoomMemberState.Ready && !me.IsOwner ? EC.MustBeNotReady
                : FindSeat(room, union, index, out seat);
            if (error == EC.Success)
            {
                var notify = new NotifyMoveToRoomMemberMsg { FromTeamIndex = me.Team.Index, FromMemberIndex = me.Index, ToTeamIndex = seat.Team.Index, ToMemberIndex = seat.Index };
                seat.CopyFrom(me);
                me.Clear();
                Broadcast(room, notify);
            }
            return error;
        }

        /// <summary>The owner sets the room up again from its scheme: members seated in order, none but the owner ready.</summary>
        private int Rebuild(Session s)
        {
            var room = RoomOf(s, out var me);
            int error = room == null ? EC.NotFoundRoom : !me.IsOwner ? EC.IsNotRoomOwner : EC.Success;
            if (error == EC.Success)
            {
                var members = new List<RoomMember>();
                room.Foreach(member =>
                {
                    if (member.State != RoomMemberState.Empty)
                    {
                        members.Add(member);
                    }
                    return true;
                });
                var scheme = _schemes[room.SchemeName];
                room.Rebuild(scheme.TeamCount, scheme.MemberCountPerTeam);
                foreach (var member in members)
                {
                    var seat = room.GetJoinableMember();
                    seat.CopyFrom(member);
                    seat.State = member.IsOwner ? RoomMemberState.Ready : RoomMemberState.NotReady;
                }
                Broadcast(room, new NotifyRebuildRoomMsg { Room = room });
            }
            return error;
        }

        /// <summary>Only the owner starts, only in a scheme that can fight, only with every member ready; the fight side sends the rest.</summary>
        private void StartRoomFight(Session s, StartRoomFightReqMsg m)
        {
            var room = RoomOf(s, out var me);
            int error = room == null ? EC.NotFoundRoom
                : !me.IsOwner ? EC.IsNotRoomOwner
                : !_schemes[room.SchemeName].CanFight ? EC.InvalidOperation
                : !room.IsReady ? EC.AllMustBeReady
                : EC.Success;
            s.Send(new StartRoomFightRspMsg { ErrorCode = error });
            if (error == EC.Success)
            {
                // 每个队伍一组, 按队伍顺序(战斗的队伍标记即下标)
                var userIdsPerUnion = room.Teams.Select(t => t.Members.Where(x => x.State != RoomMemberState.Empty).Select(x => x.UserId).ToList()).ToList();
                Logger.Instance.LogInfo("room {0} starts a fight on {1}", room.Id, room.MapName);
                World.StartFight?.Invoke(room.MapName, userIdsPerUnion);
            }
        }

        private void RestoreRoom(Session s, RestoreRoomReqMsg m)
        {
            var room = RoomOf(s, out var me);
            if (room != null)
            {
                me.Info = InfoOf(s.Player);
            }
            s.Send(new RestoreRoomRspMsg { ErrorCode = room == null ? EC.NotFoundRoom : EC.Success, Room = room });
        }

        /// <summary>Delivered to the room's online members, the sender included.</summary>
        private void SendChat(Session s, SendChatToRoomMsg m)
        {
            var room = RoomOf(s, out _);
            if (room == null)
            {
                s.Send(new SendChatFailMsg { ErrorCode = EC.NotFoundRoom });
                return;
            }
            var message = new ChatMessage { ChatType = ChatType.Room, Content = m.Content };
            message.Sender.CopyFrom(s.Player);
            Broadcast(room, new ReceiveChatMessageMsg { Message = message });
        }

        /// <summary>A closed session's player keeps the seat (and ownership); a ready member is made not ready, so no fight starts without it.</summary>
        private void Dropped(Session s)
        {
            foreach (var room in World.Rooms.Values)
            {
                room.Foreach(member =>
                {
                    if (member.State == RoomMemberState.Ready && !member.IsOwner && World.SessionOf(member.UserId) == null)
                    {
                        member.State = RoomMemberState.NotReady;
                        Broadcast(room, new NotifyMakeRoomMemberNotReadyMsg { UserId = member.UserId });
                    }
                    return true;
                });
            }
        }

        private void InfoChanged(Player player)
        {
            var room = World.RoomOf(player.UserId);
            var member = room?.GetMemberByUserId(player.UserId);
            if (member != null)
            {
                member.Info = InfoOf(player);
                Broadcast(room, new NotifyRoomMemberInfoChangedMsg { UserId = player.UserId, Info = member.Info });
            }
        }

        private Room RoomOf(Session s, out RoomMember me)
        {
            var room = s.Player == null ? null : World.RoomOf(s.Player.UserId);
            me = room?.GetMemberByUserId(s.Player.UserId);
            return room;
        }

        /// <summary>A free seat: the room's first (union &lt; 0), the team's first (index &lt; 0), or the one named.</summary>
        private static int FindSeat(Room room, int union, int index, out RoomMember seat)
        {
            seat = null;
            if (room == null)
            {
                return EC.NotFoundRoom;
            }
            if (union < 0)
            {
                seat = room.GetJoinableMember();
                return seat != null ? EC.Success : EC.RoomFull;
            }
            var team = room.GetTeamByUnion(union);
            if (team == null)
            {
                return EC.NotFoundTeam;
            }
            seat = index < 0 ? team.GetMemberByState(RoomMemberState.Empty) : team.GetMember(index);
            return seat != null && seat.State == RoomMemberState.Empty ? EC.Success : EC.NoEmptyRoomMember;
        }

        private void Seat(RoomMember seat, Player player, bool owner)
        {
            seat.UserId = player.UserId;
            seat.Info = InfoOf(player);
            seat.IsOwner = owner;
            seat.State = owner ? RoomMemberState.Ready : RoomMemberState.NotReady;
        }

        private PlayerInfo InfoOf(Player player)
        {
            var info = World.InfoOf(player.UserId);
            info.InRoom = true;
            return info;
        }

        /// <summary>Sends to every online member of the room but one.</summary>
        private void Broadcast<T>(Room room, T message, int exceptUserId = 0) where T : struct
        {
            room.Foreach(member =>
            {
                if (member.UserId != 0 && member.UserId != exceptUserId)
                {
                    World.SessionOf(member.UserId)?.Send(message);
                }
                return true;
            });
        }
    }
}
