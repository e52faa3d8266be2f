/*
 * Tests room features end to end, with the app's player acting through UI commands and RoomClient
 * instances acting as further players over a raw socket. RoomClient registers, logs in and creates
 * a role in its constructor, and it buffers every package it receives. Get and Has read that
 * buffer under a lock, because the receive callback adds to it. The PlayerFlowTests helpers seat
 * the app's player in a room by creating, joining or accepting an invite, and each test leaves the
 * room so the next one starts from the lobby.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppCore;
using Common;
using GameServer;
using Models;
using Models.Msgs;
using Network;
using Xunit;

namespace Tests
{
    // Another player beside the app: a raw client on the agent socket with a guest account and a role, keeping what it is sent.
    public sealed class RoomClient : IDisposable
    {
        /// <summary>
        /// Static and shared by all instances; together with a GUID fragment it makes every account
        /// name unique across tests.
        /// </summary>
        static int _count;
        readonly WsNetClient _client = new WsNetClient();
        /// <summary>
        /// Packages in arrival order. The network callback adds to it and the test thread reads it,
        /// so every access locks it.
        /// </summary>
        readonly List<NetPackage> _got = new List<NetPackage>();
        readonly Server _server;
        public readonly int UserId;
        public readonly string NickName;

        public RoomClient(Server server)
        {
            _server = server;
            // Account name and nickname are the same string, e.g. "room3" followed by 8 hex
            // digits; Dispose relies on this when it removes the account by NickName.
            string name = "room" + ++_count + Guid.NewGuid().ToString("N").Substring(0, 8);
            _client.OnReceiveBinary = (c, bytes) =>
            {
                // Copies each binary frame into an array, unpacks it and queues it.
                var package = NetPackage.Unpack(new ArraySegment<byte>(bytes.ToArray()));
                lock (_got) _got.Add(package);
            };
            _client.Connect(server.AgentUrl);
            // The socket must be connected before the first Send.
            Assert.True(PlayerApp.Step(() => _client.Connected));
            // Register, login and role creation must run in this order, and each Get waits for its
            // reply before the next request is sent.
            Send(new RegistReqMsg { Account = name, Password = "123456" });
            Assert.Equal(EC.Success, Get<RegistRspMsg>().ErrorCode);
            Send(new LoginReqMsg { Account = name, Password = "123456" });
            Assert.Equal(EC.Success, Get<LoginRspMsg>().ErrorCode);
            Send(new CreateRoleReqMsg { NickName = name });
            // UserId is known only after the role exists; the rooms and the invites below address
            // this player by it.
            UserId = Get<CreateRoleRspMsg>().Player.UserId;
            NickName = name;
        }

        public void Send<T>(T message) where T : struct => _client.Send(NetPackage.Pack(ref message));

        // Steps frames until a message of that type has come and takes the first one.
        public T Get<T>() where T : struct
        {
            // Looks up the message id for the type, then waits for a package with that id.
            ushort id = Singleton<NetMessageManager>.Instance.GetId<T>();
            NetPackage found = null;
            PlayerApp.Step(() =>
            {
                lock (_got) found = _got.FirstOrDefault(p => p.Id == id);
                return found != null;
            });
            // If Step gives up with nothing found, the failure names the missing message type.
            Assert.True(found != null, "no " + typeof(T).Name);
            // Only the package taken is removed, so two messages of one type come out of Get in
            // arrival order.
            lock (_got) _got.Remove(found);
            return found.GetMessage<T>();
        }

        /// <summary>
        /// Unlike Get, Has neither waits nor removes anything; it only reports packages that have
        /// already arrived.
        /// </summary>
        public bool Has<T>() where T : struct
        {
            ushort id = Singleton<NetMessageManager>.Instance.GetId<T>();
            lock (_got) return _got.Any(p => p.Id == id);
        }

        // Gone once the server has logged the session out, and leaves no role behind: other tests count the server's players.
        public void Dispose()
        {
            _client.Disconnect();
            // The player and account entries are removed only after the server has dropped the
            // session.
            Assert.True(PlayerApp.Step(() => _server.World.SessionOf(UserId) == null));
            _server.World.Players.Remove(UserId);
            _server.World.Accounts.Remove(NickName);
        }
    }

    public partial class PlayerFlowTests
    {
        /// <summary>
        /// The client's current room, null while the app's player is in no room.
        /// </summary>
        static Room MyRoom => RoomManager.Instance.Room;
        static string MyNick => PlayerManager.Instance.MyPlayer.NickName;

        // The app's player creates a custom room (or with OnClickFun/OnClickRank a matching one) from the mode view.
        void CreateRoom(string click = "OnClickRoom")
        {
            _app.Lobby();
            PlayerApp.Run("call UILobbyView OnClickFight", "->");
            PlayerApp.Run("call UIChooseFightModeView " + click, "->");
            // The room view must show the app's player in seat 1 as owner and ready before the
            // mode view is left.
            PlayerApp.Run("views", "Seat1: " + MyNick + "（房主）（已准备）");
            PlayerApp.Run("call UIChooseFightModeView OnClickReturn", "->");
        }

        // The raw player takes the first free seat of the app player's room.
        void Join(RoomClient other)
        {
            // Union and Index of -1 let the server choose the seat.
            other.Send(new JoinRoomReqMsg { RoomId = MyRoom.Id, Union = -1, Index = -1 });
            Assert.Equal(EC.Success, other.Get<JoinRoomRspMsg>().ErrorCode);
            // Waits until the app's room view lists the new member.
            PlayerApp.Run("views", other.NickName);
        }

        // The raw player creates a room and invites the app's player, who accepts in Main's dialog.
        long InvitedAndAccepted(RoomClient owner)
        {
            _app.Lobby();
            // The raw player owns a Solo room on RoomSolo, the same map a custom room uses.
            owner.Send(new AddRoomReqMsg { SchemeName = "Solo", MapName = "RoomSolo", Option = new RoomOption() });
            var room = owner.Get<AddRoomRspMsg>().Room;
            owner.Send(new InviteRoomReqMsg { InvitedUserId = PlayerManager.MyUserId, Union = -1, Index = -1 });
            Assert.Equal(EC.Success, owner.Get<InviteRoomRspMsg>().ErrorCode);
            // Waits until the invite dialog appears on the app before confirming it.
            PlayerApp.Run("views", string.Format(Language.RecvRoomInviteRequest, owner.NickName));
            PlayerApp.Run("call ConfirmDialogView OnClickComfirm", "->");
            // Returns the room id so callers can check later that the server has removed the room.
            return room.Id;
        }

        void LeaveRoom()
        {
            PlayerApp.Run("call UIRoomView OnClickLeave", "->");
            // Waits until both the client's room and the room view are gone.
            Assert.True(PlayerApp.Step(() => MyRoom == null && !UIViewManager.ViewIsShow(UIRoomView.VIEW_NAME)));
        }

        [Fact]
        public void Create_RankedFunAndCustomRooms_OpenTheRoomViewWithTheOwnerSeated()
        {
            _app.Lobby();
            PlayerApp.Run("call UILobbyView OnClickFight", "->");
            // Ranked and fun rooms use the Match scheme and the custom room uses Solo, each
            // checked against its own title.
            foreach (var (click, title, scheme) in new[] { ("OnClickRank", "段位模式", "Match"), ("OnClickFun", "休闲模式", "Match"), ("OnClickRoom", "自定义房间", "Solo") })
            {
                PlayerApp.Run("call UIChooseFightModeView " + click, "->");
                PlayerApp.Run("views", "Title: " + title + "\n  Seat1: " + MyNick + "（房主）（已准备）");
                Assert.Equal(scheme, MyRoom.SchemeName);
                Assert.False(string.IsNullOrEmpty(MyRoom.VoiceName));
                // Server and client must agree on the room the app's player is in.
                Assert.Equal(MyRoom.Id, _app.Server.World.RoomOf(PlayerManager.MyUserId).Id);
                LeaveRoom();
                Assert.Null(_app.Server.World.RoomOf(PlayerManager.MyUserId));
            }
            PlayerApp.Run("call UIChooseFightModeView OnClickReturn", "->");
        }

        [Fact]
        public void Invite_ReachesTheInvited_AndTheirRejectionComesBackAsAHint()
        {
            using var other = new RoomClient(_app.Server);
            CreateRoom();
            // what UIFriendItem.OnClickJoinTeam sends for a friend
            Assert.Equal(ErrorCodes.OK, RoomManager.Instance.Invite(other.UserId, -1, -1));
            PlayerApp.Run("views", Language.HasInvitedJoinRoom);
            var info = other.Get<NotifyInvitedByRoomMsg>().Info;
            // The invite carries the inviter, the room and the map.
            Assert.Equal((PlayerManager.MyUserId, MyNick, MyRoom.Id, "RoomSolo"), (info.UserId, info.NickName, info.RoomId, info.MapName));
            other.Send(new RejectInviteRoomReqMsg { UserId = info.UserId, RoomId = info.RoomId });
            PlayerApp.Run("views", string.Format(Language.RejectJoinRoom, other.NickName));
            LeaveRoom();
        }

        [Fact]
        public void AcceptedInvite_JoinsTheRoom_AndBothSeeTheNewMember()
        {
            using var owner = new RoomClient(_app.Server);
            InvitedAndAccepted(owner);
            PlayerApp.Run("views", "Seat1: " + owner.NickName + "（房主）（已准备）\n  Seat2: " + MyNick);
            var joined = owner.Get<NotifyJoinRoomMsg>();
            // The invited player lands in team 1 at member 0 and not ready, while the owner stays
            // in seat 1.
            Assert.Equal((1, 0, PlayerManager.MyUserId, MyNick, RoomMemberState.NotReady), (joined.TeamIndex, joined.MemberIndex, joined.UserId, joined.Info.NickName, joined.State));
            LeaveRoom();
        }

        [Fact]
        public void InTheRoom_SeatReadyRebuildInfoAndKick_ShowOnBothSides_AndRefusalsAsHints()
        {
            using var other = new RoomClient(_app.Server);
            CreateRoom();
            // The owner moves to seat 2 first, so seat 1 is free for the joining player.
            PlayerApp.Run("call UIRoomView OnClickMoveTo 2", "->");
            PlayerApp.Run("views", "Seat2: " + MyNick + "（房主）");
            Join(other);
            // With any seat allowed, the joining player takes the freed team 0, member 0.
            Assert.Equal((0, 0), (MyRoom.GetMemberByUserId(other.UserId).Team.Index, MyRoom.GetMemberByUserId(other.UserId).Index));
            PlayerApp.Run("call UIRoomView OnClickMoveTo 1", "->");
            // Seat 1 is now taken, so the move back is refused and the refusal shows as a hint.
            PlayerApp.Run("views", EC.ToString(EC.NoEmptyRoomMember));
            other.Send(new MakeRoomMemberReadyReqMsg());
            PlayerApp.Run("views", "Seat1: " + other.NickName + "（已准备）");
            Assert.Equal(EC.Success, other.Get<MakeRoomMemberReadyRspMsg>().ErrorCode);
            other.Send(new MakeRoomMemberReadyReqMsg());
            // A second ready request from a player who is already ready is refused.
            Assert.Equal(EC.MustBeNotReady, other.Get<MakeRoomMemberReadyRspMsg>().ErrorCode);
            PlayerApp.Run("call UIRoomView OnClickRebuild", "->");
            // Rebuild resets the other member to not ready; the newline in the next check makes
            // sure no ready mark follows the name.
            Assert.Equal(RoomMemberState.NotReady, other.Get<NotifyRebuildRoomMsg>().Room.GetMemberByUserId(other.UserId).State);
            PlayerApp.Run("views", "Seat1: " + other.NickName + "\n");
            var player = _app.Server.World.Players[other.UserId];
            player.NickName = "房里改的名";
            // The rename is made on the server and pushed through OnPlayerInfoChanged; the room
            // view must show the new name.
            _app.Server.World.OnPlayerInfoChanged(player);
            PlayerApp.Run("views", "Seat1: 房里改的名");
            PlayerApp.Run("call UIRoomView OnClickKick 1", "->");
            var left = other.Get<NotifyLeaveRoomMsg>();
            // The kicked player is told who kicked them and that it was a kick, not a leave.
            Assert.Equal((other.UserId, PlayerManager.MyUserId, true), (left.UserId, left.OwnerUserId, left.Kickedout));
            Assert.True(PlayerApp.Step(() => MyRoom.JoinedMemberCount == 1));
            LeaveRoom();
        }

        [Fact]
        public void StartRoomFight_RefusedUntilEveryMemberIsReady_ThenStartsTheMembersFight()
        {
            using var other = new RoomClient(_app.Server);
            var world = _app.Server.World;
            // The real StartFight is swapped for a recorder so no fight starts. It is put back in
            // finally so later tests get the real one.
            var fightStart = world.StartFight;
            (string Map, List<List<int>> Unions) started = default;
            world.StartFight = (map, unions) => started = (map, unions);
            try
            {
                CreateRoom();
                Join(other);
                PlayerApp.Run("call UIRoomView OnClickStart", "->");
                // The other member is not ready yet, so the first start is refused.
                PlayerApp.Run("views", EC.ToString(EC.AllMustBeReady));
                other.Send(new MakeRoomMemberReadyReqMsg());
                PlayerApp.Run("views", other.NickName + "（已准备）");
                PlayerApp.Run("call UIRoomView OnClickStart", "->");
                Assert.True(PlayerApp.Step(() => started.Map != null));
                Assert.Equal("RoomSolo", started.Map);
                // Each member is its own union, the owner first, on the room's map.
                Assert.Equal(new[] { new[] { PlayerManager.MyUserId }, new[] { other.UserId } }, started.Unions.Select(u => u.ToArray()).ToArray());
            }
            finally
            {
                world.StartFight = fightStart;
            }
            LeaveRoom();
        }

        [Fact]
        public void Leave_OwnershipPassesOn_AndTheLastOneOutEndsTheRoom()
        {
            using var owner = new RoomClient(_app.Server);
            long id = InvitedAndAccepted(owner);
            PlayerApp.Run("views", "Seat2: " + MyNick);
            owner.Send(new LeaveRoomReqMsg());
            Assert.Equal(EC.Success, owner.Get<LeaveRoomRspMsg>().ErrorCode);
            // When the owner leaves, ownership passes to the remaining app player, now shown as
            // owner and ready in seat 2.
            PlayerApp.Run("views", "Seat2: " + MyNick + "（房主）（已准备）");
            Assert.DoesNotContain(owner.NickName, PlayerApp.Run("views", "[UIRoomView]"));
            // back to the lobby from a fight's result view
            UIViewManager.ShowView("SoloModeFightResultView");
            PlayerApp.Run("call SoloModeFightResultView OnClickBackToLobby", "->");
            Assert.True(PlayerApp.Step(() => MyRoom == null && !UIViewManager.ViewIsShow("SoloModeFightResultView") && !UIViewManager.ViewIsShow(UIRoomView.VIEW_NAME)));
            // The app's player was the last member, so leaving also removes the room from the
            // server.
            Assert.False(_app.Server.World.Rooms.ContainsKey(id));
        }

        [Fact]
        public void DroppedPlayer_ReconnectsThroughMain_AndGetsTheRoomBack()
        {
            using var other = new RoomClient(_app.Server);
            CreateRoom();
            Join(other);
            string me = MyNick;
            PlayerApp.Run("drop", "dropped");
            PlayerApp.Run("views", Language.NetworkDisconnected);
            // After the drop, the disconnect dialog is shown with no room view under it.
            Assert.DoesNotContain("[UIRoomView]", PlayerApp.Run("views", "[ConfirmDialogView]"));
            PlayerApp.Run("call ConfirmDialogView OnClickComfirm", "->");
            // Confirming reconnects, and the room comes back with both seats as they were.
            PlayerApp.Run("views", "Seat1: " + me + "（房主）（已准备）\n  Seat2: " + other.NickName);
            LeaveRoom();
        }

        [Fact]
        public void RoomChat_ReachesTheRoomsMembersOnly_AndShowsInTheRoomList()
        {
            using var other = new RoomClient(_app.Server);
            using var outsider = new RoomClient(_app.Server);
            CreateRoom();
            Join(other);
            PlayerApp.Run("call UILobbyView OnClickChat", "->");
            PlayerApp.Run("call UIChatView SetType cvtRoom 0", "->");
            PlayerApp.Run("call UIChatView OnClickActiveRoomChannel true", "->");
            PlayerApp.Run("set UIChatView _input 大家好", "ok");
            PlayerApp.Run("call ChatTextInput OnClickSendButton", "->");
            var got = other.Get<ReceiveChatMessageMsg>().Message;
            Assert.Equal((ChatType.Room, PlayerManager.MyUserId, "大家好"), (got.ChatType, got.Sender.UserId, got.Content));
            other.Send(new SendChatToRoomMsg { Content = "你好" });
            // Chat rows join name and text with non-breaking spaces around the colon.
            PlayerApp.Run("views", other.NickName + "\u00A0:\u00A0你好");
            Assert.Contains(Language.Me + "\u00A0:\u00A0大家好", PlayerApp.Run("views", "[UIRoomView]"));
            // The outsider must not have received the room chat; Has checks only what has already
            // arrived.
            Assert.False(outsider.Has<ReceiveChatMessageMsg>());
            outsider.Send(new SendChatToRoomMsg { Content = "外人" });
            // A player in no room who sends room chat gets a failure message instead.
            Assert.Equal(EC.NotFoundRoom, outsider.Get<SendChatFailMsg>().ErrorCode);
            UIViewManager.HidView(UIChatView.VIEW_NAME);
            LeaveRoom();
        }

        [Fact]
        public void RoomRules_FullOrVanishedRoom_KickByANonOwner_AndAStartWhereTheSchemeCannotFight()
        {
            using var owner = new RoomClient(_app.Server);
            using var third = new RoomClient(_app.Server);
            _app.Lobby();
            // full: the last seat is taken before the invited player accepts
            owner.Send(new AddRoomReqMsg { SchemeName = "Solo", MapName = "RoomSolo", Option = new RoomOption() });
            long id = owner.Get<AddRoomRspMsg>().Room.Id;
            owner.Send(new InviteRoomReqMsg { InvitedUserId = PlayerManager.MyUserId, Union = -1, Index = -1 });
            Assert.Equal(EC.Success, owner.Get<InviteRoomRspMsg>().ErrorCode);
            PlayerApp.Run("views", string.Format(Language.RecvRoomInviteRequest, owner.NickName));
            // The owner and the third player fill the room's seats before the app's player
            // accepts.
            third.Send(new JoinRoomReqMsg { RoomId = id, Union = -1, Index = -1 });
            Assert.Equal(EC.Success, third.Get<JoinRoomRspMsg>().ErrorCode);
            PlayerApp.Run("call ConfirmDialogView OnClickComfirm", "->");
            PlayerApp.Run("views", EC.ToString(EC.RoomFull));
            owner.Send(new InviteRoomReqMsg { InvitedUserId = PlayerManager.MyUserId, Union = -1, Index = -1 });
            // A fresh invite into the full room is refused at once.
            Assert.Equal(EC.RoomFull, owner.Get<InviteRoomRspMsg>().ErrorCode);
            // a non-owner may not kick, and the owner may not be kicked by one
            third.Send(new KickoutRoomMemberReqMsg { KickedoutUserId = owner.UserId });
            Assert.Equal(EC.IsNotRoomOwner, third.Get<KickoutRoomMemberRspMsg>().ErrorCode);
            // vanished: everyone left before the invited player accepts
            third.Send(new LeaveRoomReqMsg());
            Assert.Equal(EC.Success, third.Get<LeaveRoomRspMsg>().ErrorCode);
            owner.Send(new InviteRoomReqMsg { InvitedUserId = PlayerManager.MyUserId, Union = -1, Index = -1 });
            Assert.Equal(EC.Success, owner.Get<InviteRoomRspMsg>().ErrorCode);
            PlayerApp.Run("views", string.Format(Language.RecvRoomInviteRequest, owner.NickName));
            owner.Send(new LeaveRoomReqMsg());
            // The owner's leave empties the room, and the server must drop it before the pending
            // invite is accepted.
            Assert.True(PlayerApp.Step(() => !_app.Server.World.Rooms.ContainsKey(id)));
            PlayerApp.Run("call ConfirmDialogView OnClickComfirm", "->");
            PlayerApp.Run("views", EC.ToString(EC.NotFoundRoom));
            // A failed accept leaves the app's player in no room.
            Assert.Null(MyRoom);
            // a non-owner start; the owner kicks, and the kicked player's room view closes
            InvitedAndAccepted(owner);
            PlayerApp.Run("call UIRoomView OnClickStart", "->");
            PlayerApp.Run("views", EC.ToString(EC.IsNotRoomOwner));
            owner.Send(new KickoutRoomMemberReqMsg { KickedoutUserId = PlayerManager.MyUserId });
            // A kick by the owner clears the client's room and closes the room view.
            Assert.True(PlayerApp.Step(() => MyRoom == null && !UIViewManager.ViewIsShow(UIRoomView.VIEW_NAME)));
            // a start in a matching room: its scheme cannot fight
            owner.Send(new LeaveRoomReqMsg());
            owner.Send(new AddRoomReqMsg { SchemeName = "Match", MapName = "FunSolo", Option = new RoomOption() });
            Assert.Equal(EC.Success, owner.Get<AddRoomRspMsg>().ErrorCode);
            owner.Send(new StartRoomFightReqMsg());
            // StartRoomFight is refused in a Match-scheme room; such rooms go through matching
            // instead.
            Assert.Equal(EC.InvalidOperation, owner.Get<StartRoomFightRspMsg>().ErrorCode);
            owner.Send(new LeaveRoomReqMsg());
        }

        [Fact]
        public void FunRoom_Alone_MatchesAStandIn_FightsToTheResult_AndTheProfileCountsTheFight()
        {
            int funTimes = PlayerManager.Instance.MyPlayer.FunTimes;
            // A fill time of 0 lets the match fill union 1 with a robot straight away, as checked
            // below.
            _app.Server.Settings.MatchFillSeconds = 0;
            CreateRoom("OnClickFun");
            PlayerApp.Run("call UIRoomView OnClickStart", "->");
            PlayerApp.Run("board", "[OthersCellCheckerboard", () => Controller?.MyLineGrid != null);
            // The server's fight is used to cut its deadlines short.
            var fight = _app.Server.World.FightOf(PlayerManager.MyUserId);
            Assert.Equal("FunSolo", fight.Map.Name);
            Assert.True(UserIdHelper.IsRobot(fight.Contexts.Single(c => c.Union == 1).UserId));
            // 准备倒计时、战斗时限都截短：超时按剩余格子判，平局时联盟 0(房主) 胜。
            fight.Deadline = DateTime.Now;
            Assert.True(PlayerApp.Step(() => Controller.StateId == FightStateId.BattlingState));
            fight.Deadline = DateTime.Now;
            PlayerApp.Run("views", "[SoloModeFightResultView]", () => Controller == null);
            // The room outlives the fight, and only back to lobby leaves it.
            Assert.NotNull(MyRoom);
            PlayerApp.Run("call SoloModeFightResultView OnClickBackToLobby", "->");
            Assert.True(PlayerApp.Step(() => MyRoom == null && !UIViewManager.ViewIsShow("SoloModeFightResultView")));
            PlayerApp.Run("call HeadIcon OnClick", "->");
            // The profile's fun count has risen by exactly one.
            PlayerApp.Run("views", $"m_labFunCount: {funTimes + 1}\n  m_labFunWinRate: ");
            Close("UIPlayerSpaceView");
        }

        [Fact]
        public void RankedRoom_OnlyTheOwnerStartsMatching_OnceAllAreReady_AndBothFightToTheCompetitionSettlement()
        {
            using var other = new RoomClient(_app.Server);
            var me = _app.Server.World.Players[PlayerManager.MyUserId];
            // Expected afterwards: fun count unchanged, ranked count and ranked wins each one
            // higher.
            var counts = (me.FunTimes, me.CompetitionTimes + 1, me.CompetitionWinTimes + 1);
            // A long fill time means the fight's two contexts are the two room members, as checked
            // below.
            _app.Server.Settings.MatchFillSeconds = 60;
            CreateRoom("OnClickRank");
            Join(other);
            PlayerApp.Run("call UIRoomView OnClickStart", "->");
            PlayerApp.Run("views", EC.ToString(EC.AllMustBeReady));
            other.Send(new StartFightMatchReqMsg());
            // A non-owner cannot start matching.
            Assert.Equal(EC.IsNotRoomOwner, other.Get<StartFightMatchRspMsg>().ErrorCode);
            other.Send(new MakeRoomMemberReadyReqMsg());
            PlayerApp.Run("views", other.NickName + "（已准备）");
            PlayerApp.Run("call UIRoomView OnClickStart", "->");
            Assert.Equal("CompetitionSolo", other.Get<NotifyStartFightMatchMsg>().Round.MapName);
            Assert.Equal("CompetitionSolo", other.Get<NotifyStartFightMsg>().MapName);
            PlayerApp.Run("board", "[OthersCellCheckerboard " + other.NickName + "]", () => Controller?.MyLineGrid != null);
            var fight = _app.Server.World.FightOf(PlayerManager.MyUserId);
            // The owner is union 0 and the other member union 1.
            Assert.Equal(new[] { (PlayerManager.MyUserId, 0), (other.UserId, 1) }, fight.Contexts.Select(c => (c.UserId, c.Union)));
            // 战斗中再开始匹配
            Assert.Equal(ErrorCodes.OK, FightMatchManager.Instance.StartMatch());
            PlayerApp.Run("views", EC.ToString(EC.RoomIsFighting));
            fight.Deadline = DateTime.Now;
            Assert.True(PlayerApp.Step(() => Controller.StateId == FightStateId.BattlingState));
            fight.Deadline = DateTime.Now;
            Assert.Contains("exp: 段位经验+20", PlayerApp.Run("views", "[CompetitionModeSettleView]", () => Controller == null));
            // The other member is told that union 0 won.
            Assert.Equal(0, other.Get<NotifyCompetitionModeSettleMsg>().WinnerUnion);
            // 段位战只记段位场次，胜方记一胜
            Assert.Equal(counts, (PlayerManager.Instance.MyPlayer.FunTimes, PlayerManager.Instance.MyPlayer.CompetitionTimes, PlayerManager.Instance.MyPlayer.CompetitionWinTimes));
            var loser = _app.Server.World.Players[other.UserId];
            // The loser counts one ranked fight and no win.
            Assert.Equal((1, 0), (loser.CompetitionTimes, loser.CompetitionWinTimes));
            Close("CompetitionModeSettleView");
            PlayerApp.Run("call SoloModeFightResultView OnClickBackToLobby", "->");
            Assert.True(PlayerApp.Step(() => MyRoom == null && !UIViewManager.ViewIsShow("SoloModeFightResultView")));
        }

        [Fact]
        public void MatchingRoom_AMembersCancel_StopsTheMatchingForTheWholeRoom()
        {
            using var other = new RoomClient(_app.Server);
            var world = _app.Server.World;
            _app.Server.Settings.MatchFillSeconds = 60;
            CreateRoom("OnClickFun");
            Join(other);
            other.Send(new MakeRoomMemberReadyReqMsg());
            PlayerApp.Run("views", other.NickName + "（已准备）");
            // 一轮2对2的匹配在等人：房间的两队各成一组进去, 轮次未满
            var round = new FightMatchRound("FunSolo", 2, 2, 4, BaseTypes.ClientDeviceType.Undefined) { MatchRobotNextTime = DateTime.MaxValue };
            world.MatchRounds.Add(round);
            PlayerApp.Run("call UIRoomView OnClickStart", "->");
            // The room's two members fill 2 of the round's 4 places.
            PlayerApp.Run("views", "m_labCount: 2/4");
            // Each room team goes into its own team of the round.
            Assert.Equal(new[] { 1, 1 }, round.Teams.Select(t => t.TotalMemberCount));
            other.Get<NotifyStartFightMatchMsg>();
            other.Send(new StopFightMatchReqMsg());
            Assert.Equal(EC.Success, other.Get<StopFightMatchRspMsg>().ErrorCode);
            other.Get<NotifyStopFightMatchMsg>();
            PlayerApp.Run("views", "[UIRoomView]", () => !UIViewManager.ViewIsShow("UIMatchingView"));
            // One member's cancel takes the whole room out of the round, and the emptied round is
            // removed.
            Assert.Equal(0, round.TotalMemberCount);
            Assert.DoesNotContain(round, world.MatchRounds);
            LeaveRoom();
        }
    }
}
