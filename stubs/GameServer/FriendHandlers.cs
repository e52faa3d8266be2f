// Stand-in for the game server: friends and blocks (search, request, accept, reject, remove, block, unblock, lists and info pushes).
using System;
using System.Collections.Generic;
using System.Linq;
using Models;
using Models.Msgs;

namespace GameServer
{
    public partial class World
    {
        /// <summary>Friend links by owner user id, then by friend id; a request is a pair RequestAdd (asker) / ExpectAdd (asked).</summary>
        public readonly Dictionary<int, Dictionary<int, Friend>> Friends = new Dictionary<int, Dictionary<int, Friend>>();
        /// <summary>Blocks by owner user id, then by blocked id.</summary>
        public readonly Dictionary<int, Dictionary<int, Block>> Blocks = new Dictionary<int, Dictionary<int, Block>>();
        /// <summary>Sessions that entered the game, with their player's id (kept past logout, for the offline push).</summary>
        public readonly Dictionary<Session, int> InGame = new Dictionary<Session, int>();

        public Dictionary<int, Friend> FriendsOf(int userId) => Get(Friends, userId);
        public Dictionary<int, Block> BlocksOf(int userId) => Get(Blocks, userId);

        /// <summary>What others see of a player: profile, online state and days since login.</summary>
        public PlayerInfo InfoOf(int userId)
        {
            var info = new PlayerInfo();
            if (Players.TryGetValue(userId, out var player))
            {
                info.CopyFrom(player);
                var session = SessionOf(userId);
                info.IsOnline = session != null;
                info.OperatingSystem = session?.OperatingSystem ?? info.OperatingSystem;
                info.InRoom = RoomOf(userId) != null;
            }
            return info;
        }

        private static Dictionary<int, T> Get<T>(Dictionary<int, Dictionary<int, T>> all, int userId)
        {
            if (!all.TryGetValue(userId, out var links))
            {
                all.Add(userId, links = new Dictionary<int, T>());
            }
            return links;
        }
    }

    public class FriendHandlers
    {
        private const int MaxSearchResults = 20;

        private readonly Server _server;
        private World World => _server.World;

        public FriendHandlers(Server server)
        {
            _server = server;
            var agent = server.Agent;
            World.OnEnterGame += EnterGame;
            World.OnRoleCreated += EnterGame;
            World.OnPlayerInfoChanged += p => InfoChanged(p.UserId);
            agent.OnClosed += Closed;
            agent.On<SearchFriendsReqMsg>(Search);
            agent.On<AddFriendReqMsg>(AddFriend);
            agent.On<AcceptAddFriendReqMsg>(AcceptAddFriend);
            agent.On<RejectAddFriendReqMsg>(RejectAddFriend);
            agent.On<RemoveFriendReqMsg>(RemoveFriend);
            agent.On<AddBlockReqMsg>(AddBlock);
            agent.On<RemoveBlockReqMsg>(RemoveBlock);
        }

        /// <summary>Both lists with fresh infos, then the player's links learn that they are online.</summary>
        private void EnterGame(Session s)
        {
            int me = s.Player.UserId;
            s.Player.LoginTime = DateTime.Now;
            World.InGame[s] = me;
            var friends = World.FriendsOf(me).Values.ToList();
            var blocks = World.BlocksOf(me).Values.ToList();
            friends.ForEach(f => f.Info = World.InfoOf(f.FriendId));
            blocks.ForEach(b => b.Info = World.InfoOf(b.BlockId));
            s.Send(new NotifyInitFriendsMsg { Friends = friends });
            s.Send(new NotifyInitBlocksMsg { Blocks = blocks });
            InfoChanged(me);
        }

        private void Closed(Session s)
        {
            if (World.InGame.Remove(s, out int me))
            {
                InfoChanged(me);
            }
        }

        /// <summary>Pushes a player's current info to every online player who has them as a friend (or request) or blocked.</summary>
        private void InfoChanged(int userId)
        {
            var info = World.InfoOf(userId);
            foreach (var links in World.Friends.Values)
            {
                if (links.TryGetValue(userId, out var friend))
                {
                    friend.Info = info;
                    World.SessionOf(friend.UserId)?.Send(new NotifyFriendInfoChangedMsg { FriendId = userId, Info = info });
                }
            }
            foreach (var blocks in World.Blocks.Values)
            {
                if (blocks.TryGetValue(userId, out var block))
                {
                    block.Info = info;
                    World.SessionOf(block.UserId)?.Send(new NotifyBlockInfoChangedMsg { BlockId = userId, Info = info });
                }
            }
        }

        /// <summary>By user id (all digits) or by a part of the nickname; the asker is left out.</summary>
        private void Search(Session s, SearchFriendsReqMsg m)
        {
            string text = m.Condition?.Trim() ?? "";
            if (text.Length == 0)
            {
                s.Send(new SearchFriendsRspMsg { ErrorCode = EC.InvalidArg });
                return;
            }
            int.TryParse(text, out int id);
            var results = World.Players.Values
                .Where(p => p.UserId != s.Player.UserId && (p.UserId == id || p.NickName.Contains(text, StringComparison.OrdinalIgnoreCase)))
                .Take(MaxSearchResults)
                .Select(p => new FriendSearchResult { UserId = p.UserId, NickName = p.NickName, HeadIcon = p.HeadIcon })
                .ToList();
            s.Send(new SearchFriendsRspMsg { ErrorCode = EC.Success, Results = results });
        }

        private void AddFriend(Session s, AddFriendReqMsg m)
        {
            int me = s.Player.UserId;
            var mine = World.FriendsOf(me);
            int error = m.FriendId == me ? EC.CannotAddSelfAsFriend
                : !World.Players.ContainsKey(m.FriendId) ? EC.RoleNotExists
                : mine.TryGetValue(m.FriendId, out var old) ? (old.State == FriendState.Normal ? EC.FriendExists : EC.FriendStateError)
                : World.BlocksOf(m.FriendId).ContainsKey(me) ? EC.RejectBeFriend
                : mine.Values.Count(f => f.State == FriendState.Normal) >= World.Misc.MaxFriendCount ? EC.TooManyFriend
                : mine.Values.Count(f => f.State == FriendState.RequestAdd) >= World.Misc.MaxAddFriendCount ? EC.TooManyFriend
                : EC.Success;
            if (error != EC.Success)
            {
                s.Send(new AddFriendRspMsg { ErrorCode = error });
                return;
            }
            var now = DateTime.Now;
            var asker = new Friend { UserId = me, FriendId = m.FriendId, State = FriendState.RequestAdd, AddTime = now, Info = World.InfoOf(m.FriendId) };
            var asked = new Friend { UserId = m.FriendId, FriendId = me, State = FriendState.ExpectAdd, AddTime = now, Info = World.InfoOf(me) };
            mine[m.FriendId] = asker;
            World.FriendsOf(m.FriendId)[me] = asked;
            s.Send(new AddFriendRspMsg { ErrorCode = EC.Success, Friend = asker });
            World.SessionOf(m.FriendId)?.Send(new NotifyFriendAddedByMsg { ErrorCode = EC.Success, Friend = asked });
        }

        private void AcceptAddFriend(Session s, AcceptAddFriendReqMsg m)
        {
            int me = s.Player.UserId;
            int error = CheckRequest(me, m.FriendId);
            if (error == EC.Success && World.FriendsOf(me).Values.Count(f => f.State == FriendState.Normal) >= World.Misc.MaxFriendCount)
            {
                error = EC.TooManyFriend;
            }
            if (error == EC.Success)
            {
                World.FriendsOf(me)[m.FriendId].State = FriendState.Normal;
                World.FriendsOf(m.FriendId)[me].State = FriendState.Normal;
            }
            s.Send(new AcceptAddFriendRspMsg { ErrorCode = error, FriendId = m.FriendId });
            if (error == EC.Success)
            {
                World.SessionOf(m.FriendId)?.Send(new NotifyAddFriendAcceptedByMsg { ErrorCode = EC.Success, FriendId = me });
            }
        }

        private void RejectAddFriend(Session s, RejectAddFriendReqMsg m)
        {
            int me = s.Player.UserId;
            int error = CheckRequest(me, m.FriendId);
            if (error == EC.Success)
            {
                Unlink(me, m.FriendId);
            }
            s.Send(new RejectAddFriendRspMsg { ErrorCode = error, FriendId = m.FriendId, IsQuiet = m.IsQuiet });
            if (error == EC.Success)
            {
                // 静默拒绝也要让对方删掉请求，是否提示由对方决定。
                World.SessionOf(m.FriendId)?.Send(new NotifyAddFriendRejectedByMsg { ErrorCode = EC.Success, FriendId = me, IsQuiet = m.IsQuiet });
            }
        }

        /// <summary>Removes a friend (or withdraws one's own request) on both sides.</summary>
        private void RemoveFriend(Session s, RemoveFriendReqMsg m)
        {
            int me = s.Player.UserId;
            int error = World.FriendsOf(me).ContainsKey(m.FriendId) ? EC.Success : EC.FriendNotExists;
            if (error == EC.Success)
            {
                Unlink(me, m.FriendId);
            }
            s.Send(new RemoveFriendRspMsg { ErrorCode = error, FriendId = m.FriendId });
            if (error == EC.Success)
            {
                World.SessionOf(m.FriendId)?.Send(new NotifyFriendRemovedByMsg { FriendId = me });
            }
        }

        private void AddBlock(Session s, AddBlockReqMsg m)
        {
            int me = s.Player.UserId;
            var blocks = World.BlocksOf(me);
            int error = m.BlockId == me ? EC.CannotAddSelfAsBlock
                : !World.Players.ContainsKey(m.BlockId) ? EC.RoleNotExists
                : blocks.ContainsKey(m.BlockId) ? EC.BlockExists
                : blocks.Count >= World.Misc.MaxBlockCount ? EC.TooManyBlock
                : EC.Success;
            Block block = null;
            if (error == EC.Success)
            {
                block = new Block { UserId = me, BlockId = m.BlockId, Info = World.InfoOf(m.BlockId) };
                blocks.Add(m.BlockId, block);
            }
            s.Send(new AddBlockRspMsg { ErrorCode = error, Block = block });
        }

        private void RemoveBlock(Session s, RemoveBlockReqMsg m)
        {
            int error = World.BlocksOf(s.Player.UserId).Remove(m.BlockId) ? EC.Success : EC.BlockNotExists;
            s.Send(new RemoveBlockRspMsg { ErrorCode = error, BlockId = m.BlockId });
        }

        /// <summary>Only the asked side answers a request.</summary>
        private int CheckRequest(int me, int friendId)
        {
            return !World.FriendsOf(me).TryGetValue(friendId, out var friend) ? EC.FriendNotExists
                : friend.State != FriendState.ExpectAdd ? EC.FriendStateError
                : EC.Success;
        }

        private void Unlink(int a, int b)
        {
            World.FriendsOf(a).Remove(b);
            World.FriendsOf(b).Remove(a);
        }
    }
}
