/*
 * Drives the friend, block and chat flows end to end: the app's own player is steered through its
 * views with PlayerApp.Run commands, while RawPlayer instances play the other party by sending and
 * awaiting typed messages on their own connection. Each test first brings the app to the lobby,
 * then creates its counterparts with using declarations, so Dispose undoes whatever friendship,
 * block or session they leave behind and the next test starts from the same state. Nothing arrives
 * without stepping: PlayerApp.Step runs the app until a condition holds and returns false if it
 * never does, which the Assert.True calls turn into failures.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppCore;
using Common;
using GameServer;
using Models;
using Models.Msgs;
using Network;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The second player: a raw WebSocket client on the same server that sends and reads the messages itself.
    sealed class RawPlayer : IDisposable
    {
        /// <summary>
        /// Used for the agent URL and for checking the server's sessions in Logout and Dispose.
        /// </summary>
        readonly Server _server;
        readonly WsNetClient _ws = new WsNetClient();
        /// <summary>
        /// Filled from the receive callback and drained only inside Wait.
        /// </summary>
        readonly ConcurrentQueue<NetPackage> _got = new ConcurrentQueue<NetPackage>();
        /// <summary>
        /// Messages already drained but not yet claimed, in arrival order, so waiting for one type
        /// never drops another that came first.
        /// </summary>
        readonly List<NetPackage> _kept = new List<NetPackage>();
        public readonly int UserId;

        // Registers (once) a guest account of that name, logs in, enters the game and creates the role if there is none.
        public RawPlayer(Server server, string name)
        {
            _server = server;
            // The received bytes are copied because Unpack keeps a view of the buffer it is given,
            // so the package stays valid after the callback returns.
            _ws.OnReceiveBinary = (c, bytes) => _got.Enqueue(NetPackage.Unpack(bytes.ToArray()));
            _ws.Connect(server.AgentUrl);
            Assert.True(PlayerApp.Step(() => _ws.Connected));
            Send(new RegistReqMsg { Account = name, Password = "123456" });
            // The registration reply is not checked, since the same name may already be registered
            // by an earlier test; the login result is the one asserted.
            Wait<RegistRspMsg>();
            Send(new LoginReqMsg { Account = name, Password = "123456" });
            Assert.Equal(EC.Success, Wait<LoginRspMsg>().ErrorCode);
            Send(new EnterGameReqMsg());
            var player = Wait<EnterGameRspMsg>().Player;
            // A null player means the account has no role yet.
            if (player == null)
            {
                Send(new CreateRoleReqMsg { NickName = name });
                player = Wait<CreateRoleRspMsg>().Player;
            }
            UserId = player.UserId;
        }

        /// <summary>
        /// The struct constraint fits Pack, which takes the message by ref and writes its id before
        /// the MessagePack body.
        /// </summary>
        public void Send<T>(T message) where T : struct
        {
            var bytes = NetPackage.Pack(ref message);
            _ws.Send(ref bytes);
        }

        // Steps the app (which runs the server's loop too) until a message of that type came; earlier others are kept.
        public T Wait<T>()
        {
            ushort id = Singleton<NetMessageManager>.Instance.GetId<T>();
            NetPackage found = null;
            Assert.True(PlayerApp.Step(() =>
            {
                while (_got.TryDequeue(out var p)) _kept.Add(p);
                // The oldest kept message of that id is taken; for example with a friend
                // notification and then a chat reply kept, Wait for the reply returns it and
                // leaves the notification for a later Wait.
                found = _kept.FirstOrDefault(p => p.Id == id);
                return found != null;
            }), "no " + typeof(T).Name);
            // Removing it only after the step ensures each message is returned by exactly one
            // Wait.
            _kept.Remove(found);
            return found.GetMessage<T>();
        }

        public void Logout()
        {
            _ws.Disconnect();
            // Waiting for the server to drop the session lets later checks of online state see the
            // player as offline.
            Assert.True(PlayerApp.Step(() => _server.World.SessionOf(UserId) == null));
        }

        // Leaves the test player as it was: no friend or block with this player, and only itself online.
        public void Dispose()
        {
            // Each cleanup goes through the app player's managers and steps until the app's own
            // list no longer holds this id.
            if (FriendManager.Instance.Friends.ContainsKey(UserId))
            {
                FriendManager.Instance.RemoveFriend(UserId);
                PlayerApp.Step(() => !FriendManager.Instance.Friends.ContainsKey(UserId));
            }
            if (BlockManager.Instance.Blocks.ContainsKey(UserId))
            {
                BlockManager.Instance.RemoveBlock(UserId);
                PlayerApp.Step(() => !BlockManager.Instance.Blocks.ContainsKey(UserId));
            }
            // Players that already logged out in the test are skipped here.
            if (_server.World.SessionOf(UserId) != null) Logout();
        }
    }

    public partial class PlayerFlowTests
    {
        static int MyUserId => PlayerManager.MyUserId;

        /// <summary>
        /// The other player asks and the app player accepts, so the returned player is a friend on
        /// both sides; its Dispose removes the friendship again.
        /// </summary>
        RawPlayer Befriend(string name)
        {
            var other = new RawPlayer(_app.Server, name);
            other.Send(new AddFriendReqMsg { FriendId = MyUserId });
            // The request shows in the app's friend list before it is accepted.
            Assert.True(PlayerApp.Step(() => FriendManager.Instance.Friends.ContainsKey(other.UserId)));
            FriendManager.Instance.AcceptAddFriend(other.UserId);
            other.Wait<NotifyAddFriendAcceptedByMsg>();
            return other;
        }

        [Fact]
        public void FriendRequest_FoundBySearch_AcceptedByTheOther_ShowsInBothLists()
        {
            _app.Lobby();
            using var other = new RawPlayer(_app.Server, "friendA");
            // Each Run gives a command and text its output must hold; an optional third argument
            // is a condition stepped until true.
            PlayerApp.Run("call UILobbyView OnClickFriend", "->");
            PlayerApp.Run("call UIFriendView OnClickSearch", "->");
            // Searching before any condition is set shows the input-format error.
            PlayerApp.Run("views", "输入格式错误");
            PlayerApp.Run("set UIFriendView _searchCondition nobody", "ok");
            PlayerApp.Run("call UIFriendView OnClickSearch", "->");
            PlayerApp.Run("views", "NoSearchData: 没有找到该玩家");
            // Search works by user id.
            PlayerApp.Run("set UIFriendView _searchCondition " + other.UserId, "ok");
            PlayerApp.Run("call UIFriendView OnClickSearch", "->");
            PlayerApp.Run("views", "_userId: " + other.UserId);
            PlayerApp.Run("call UIFriendSearchResultItem OnClickAdd", "->");
            PlayerApp.Run("views", "好友请求已发送");
            var asked = other.Wait<NotifyFriendAddedByMsg>().Friend;
            // The asked player is told of the request with the asker in the ExpectAdd state.
            Assert.Equal((MyUserId, FriendState.ExpectAdd), (asked.FriendId, asked.State));

            other.Send(new AcceptAddFriendReqMsg { FriendId = MyUserId });
            Assert.Equal(EC.Success, other.Wait<AcceptAddFriendRspMsg>().ErrorCode);
            PlayerApp.Run("call UIFriendView OnClickRefreshFriendList true", "->");
            // The friend's entry turns Normal only after the app steps past the acceptance, so the
            // view is checked once that holds.
            PlayerApp.Run("views", "_status: 在线", () => FriendManager.Instance.Friends[other.UserId].State == FriendState.Normal);
            PlayerApp.Run("call UIFriendView OnClickClose", "->");
        }

        [Fact]
        public void FriendRequest_FromTheOther_LightsTheLobbyDot_AndRejectingTellsThem()
        {
            _app.Lobby();
            using var other = new RawPlayer(_app.Server, "friendB");
            other.Send(new AddFriendReqMsg { FriendId = MyUserId });
            // A pending request lights the red dot on the lobby's friend button.
            PlayerApp.Run("views", "friendBtnHint (red dot): on");
            PlayerApp.Run("call UILobbyView OnClickFriend", "->");
            PlayerApp.Run("call UIFriendView OnClickRefreshRequestBeFriendList true", "->");
            PlayerApp.Run("views", "_nickname: friendB");
            // Adding and leaving a room refresh the rows for the request tab still shown.
            PlayerApp.Run("call UILobbyView OnClickFight", "->");
            PlayerApp.Run("call UIChooseFightModeView OnClickRoom", "->");
            PlayerApp.Run("views", "_nickname: friendB", () => MyRoom != null);
            LeaveRoom();
            PlayerApp.Run("views", "_nickname: friendB");
            PlayerApp.Run("call UIChooseFightModeView OnClickReturn", "->");
            // Rejecting the request both notifies the asker and clears the red dot.
            PlayerApp.Run("call UIFriendItem OnClickReject", "->");
            Assert.Equal(MyUserId, other.Wait<NotifyAddFriendRejectedByMsg>().FriendId);
            PlayerApp.Run("views", "friendBtnHint (red dot): off");
            PlayerApp.Run("call UIFriendView OnClickClose", "->");
        }

        [Fact]
        public void FriendInfo_LogoutLoginAndNickname_ReachTheFriendItem_AndTheListComesAtEnterGame()
        {
            _app.Lobby();
            using var other = Befriend("friendC");
            PlayerApp.Run("call UILobbyView OnClickFriend", "->");
            PlayerApp.Run("views", "_status: 在线");
            other.Logout();
            // The open view follows the friend going offline without a refresh.
            PlayerApp.Run("views", "_status: 离线");

            using var again = new RawPlayer(_app.Server, "friendC");
            // Logging in again reuses the account; the friend list comes at enter-game, and Single
            // holds because the app player is its only friend.
            var mine = again.Wait<NotifyInitFriendsMsg>().Friends.Single();
            Assert.Equal((MyUserId, FriendState.Normal, true), (mine.FriendId, mine.State, mine.Info.IsOnline));
            PlayerApp.Run("views", "_status: 在线");
            var player = _app.Server.World.Players[again.UserId];
            player.NickName = "friendC2";
            // The nickname is changed on the server and announced, which reaches the open friend
            // item.
            _app.Server.World.OnPlayerInfoChanged(player);
            PlayerApp.Run("views", "_nickname: friendC2");
            PlayerApp.Run("call UIFriendView OnClickClose", "->");
        }

        [Fact]
        public void Block_DropsTheBlockedPlayersChat_UntilUnblockedFromTheBlacklist()
        {
            _app.Lobby();
            using var other = new RawPlayer(_app.Server, "blockD");
            var got = new List<string>();
            Action<ChatManager, ChatMessage> onMessage = (m, message) => got.Add(message.Content);
            // The handler is removed in finally so later tests don't keep adding to this list.
            ChatManager.Instance.OnReceiveMessage += onMessage;
            try
            {
                BlockManager.Instance.AddBlock(other.UserId);
                Assert.True(PlayerApp.Step(() => BlockManager.Instance.Blocks.ContainsKey(other.UserId)));
                // The earlier chat test shows a second quick world message refused as too
                // frequent; clearing this before each send keeps that refusal from applying.
                _app.Server.World.LastWorldChat.Clear();
                other.Send(new SendChatToWorldMsg { Content = "blocked" });
                // The sender's own copy of the world message proves it was broadcast, so the app
                // had its chance to drop it.
                other.Wait<ReceiveChatMessageMsg>();

                PlayerApp.Run("call UILobbyView OnClickFriend", "->");
                PlayerApp.Run("call UIFriendView OnClickRefreshBlackList true", "->");
                PlayerApp.Run("call UIBlockItem OnClick", "->");
                PlayerApp.Run("call UIPlayerInfoView OnClickTogBlock false", "->");
                // Unticking the block toggle in the player info view removes the block.
                PlayerApp.Run("views", "m_togBlock (toggle): False", () => BlockManager.Instance.Blocks.Count == 0);
                PlayerApp.Run("call UIPlayerInfoView Close", "->");
                PlayerApp.Run("call UIFriendView OnClickClose", "->");

                _app.Server.World.LastWorldChat.Clear();
                other.Send(new SendChatToWorldMsg { Content = "unblocked" });
                Assert.True(PlayerApp.Step(() => got.Count > 0));
                // Only the message sent after unblocking reached the app, so the blocked one was
                // dropped rather than delayed.
                Assert.Equal(new[] { "unblocked" }, got);
            }
            finally
            {
                ChatManager.Instance.OnReceiveMessage -= onMessage;
            }
        }

        [Fact]
        public void WorldChat_WithPhraseAndEmoji_IsMaskedForEveryone_AndRefusedOnesShowAHint()
        {
            _app.Lobby();
            using var other = new RawPlayer(_app.Server, "chatE");
            _app.Server.World.LastWorldChat.Clear();
            PlayerApp.Run("call UILobbyView OnClickChat", "->");
            PlayerApp.Run("call UIChatView OnClickActiveWorldChannel true", "->");
            PlayerApp.Run("set UIChatView _input 别开外挂", "ok");
            // The phrase and emoji append to the typed text, as the input check below shows.
            PlayerApp.Run("call ChatPhraseData#5 OnClick", "->");
            PlayerApp.Run("call ChatTextInput OnClickEmojiButton", "->");
            PlayerApp.Run("click EmojiItem#1", "ok");
            PlayerApp.Run("views", "_input (input): 别开外挂谢谢！[/微笑]");
            PlayerApp.Run("call ChatTextInput OnClickSendButton", "->");
            var message = other.Wait<ReceiveChatMessageMsg>().Message;
            // The content the other player receives already has the phrase masked and the
            // placeholder turned into a sprite tag, so both happen before delivery.
            Assert.Equal((ChatType.World, MyUserId, "别开**谢谢！<t=1,emoji_01>"), (message.ChatType, message.Sender.UserId, message.Content));
            PlayerApp.Run("views", "messsage: 别开**谢谢！<t=1,emoji_01>");

            PlayerApp.Run("set UIChatView _input 再说一句", "ok");
            PlayerApp.Run("call ChatTextInput OnClickSendButton", "->");
            // LastWorldChat was not cleared since the first send, so this one is refused as too
            // frequent.
            PlayerApp.Run("views", "发言太频繁，请稍后再试");
            _app.Server.World.LastWorldChat.Clear();
            // One character over the limit is refused with a parameter error.
            PlayerApp.Run("set UIChatView _input " + new string('长', ChatHandlers.MaxContentLength + 1), "ok");
            PlayerApp.Run("call ChatTextInput OnClickSendButton", "->");
            PlayerApp.Run("views", "参数错误");
            PlayerApp.Run("call UIChatView Close", "->");
        }

        [Fact]
        public void PrivateChat_ReachesTheFriend_CountsUnread_AndIsKeptOnDisk()
        {
            _app.Lobby();
            using var other = Befriend("chatF");
            other.Send(new SendChatToPlayerMsg { ReceiverId = MyUserId, Content = "在吗" });
            // The unread private message lights the chat red dot, and selecting the friend's item
            // clears it.
            PlayerApp.Run("views", "privateChatHint (red dot): on");
            PlayerApp.Run("call UILobbyView OnClickChat", "->");
            PlayerApp.Run("call UIChatView OnClickActivePrivateChannel true", "->");
            PlayerApp.Run("set UIChatView ChatFriendItem(Clone) true", "ok");
            PlayerApp.Run("views", "privateChatHint (red dot): off");
            PlayerApp.Run("set UIChatView _input 在的", "ok");
            PlayerApp.Run("call ChatTextInput OnClickSendButton", "->");
            var message = other.Wait<ReceiveChatMessageMsg>().Message;
            Assert.Equal((ChatType.Player, MyUserId, "在的"), (message.ChatType, message.Sender.UserId, message.Content));
            PlayerApp.Run("call UIChatView Close", "->");

            // The friend going offline closes the session, which writes it; a new session (as after a restart) reads it back.
            other.Logout();
            // History is stored per friend under persistentDataPath/chat, named by that friend's
            // id.
            var file = Path.Combine(Application.persistentDataPath, "chat", other.UserId.ToString());
            Assert.True(PlayerApp.Step(() => File.Exists(file)));
            var read = new List<string>();
            var session = new PrivateChatChannel.FriendSession(other.UserId);
            session.OnReadHistoryMessageEvent += m => read.Add(m.Content);
            session.ReadHistory(0);
            // Reading from 0 gives newest first: the reply comes before the message it answered.
            Assert.Equal(new[] { "在的", "在吗" }, read);
        }

        [Fact]
        public void FriendRules_RefuseSelf_Twice_TheAsker_AndABlockedAsker()
        {
            _app.Lobby();
            using var a = new RawPlayer(_app.Server, "ruleA");
            using var b = new RawPlayer(_app.Server, "ruleB");
            // Sends a friend request from one player and returns the server's error code.
            int Add(RawPlayer from, int id)
            {
                from.Send(new AddFriendReqMsg { FriendId = id });
                return from.Wait<AddFriendRspMsg>().ErrorCode;
            }
            Assert.Equal(EC.CannotAddSelfAsFriend, Add(a, a.UserId));
            Assert.Equal(EC.Success, Add(a, b.UserId));
            // A second request while the first is pending is refused, and the asker cannot accept
            // their own request.
            Assert.Equal(EC.FriendStateError, Add(a, b.UserId));
            a.Send(new AcceptAddFriendReqMsg { FriendId = b.UserId });
            Assert.Equal(EC.FriendStateError, a.Wait<AcceptAddFriendRspMsg>().ErrorCode);
            b.Send(new AcceptAddFriendReqMsg { FriendId = a.UserId });
            Assert.Equal(EC.Success, b.Wait<AcceptAddFriendRspMsg>().ErrorCode);
            // Once friends, a new request is refused as already existing.
            Assert.Equal(EC.FriendExists, Add(b, a.UserId));

            b.Send(new RemoveFriendReqMsg { FriendId = a.UserId });
            Assert.Equal(b.UserId, a.Wait<NotifyFriendRemovedByMsg>().FriendId);
            b.Send(new AddBlockReqMsg { BlockId = a.UserId });
            Assert.Equal(EC.Success, b.Wait<AddBlockRspMsg>().ErrorCode);
            // After the removal is announced and b blocks a, a's request is refused outright.
            Assert.Equal(EC.RejectBeFriend, Add(a, b.UserId));
        }

        [Fact]
        public void PrivateChatRules_OnlyToAFriendWhoIsOnline()
        {
            _app.Lobby();
            using var a = new RawPlayer(_app.Server, "ruleC");
            using var b = new RawPlayer(_app.Server, "ruleD");
            a.Send(new SendChatToPlayerMsg { ReceiverId = b.UserId, Content = "hi" });
            // Private chat to a non-friend is refused; after befriending, an offline friend is
            // refused differently.
            Assert.Equal(EC.FriendNotExists, a.Wait<SendChatFailMsg>().ErrorCode);
            a.Send(new AddFriendReqMsg { FriendId = b.UserId });
            a.Wait<AddFriendRspMsg>();
            b.Send(new AcceptAddFriendReqMsg { FriendId = a.UserId });
            b.Wait<AcceptAddFriendRspMsg>();
            b.Logout();
            a.Send(new SendChatToPlayerMsg { ReceiverId = b.UserId, Content = "hi" });
            Assert.Equal(EC.ChatReceiverOffline, a.Wait<SendChatFailMsg>().ErrorCode);
        }
    }
}
