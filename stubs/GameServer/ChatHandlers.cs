// Stand-in for the game server: world and private chat, masked by the word filter (IllegalKeywords.json).
using System;
using System.Collections.Generic;
using System.Linq;
using Models;
using Models.Msgs;

namespace GameServer
{
    public partial class World
    {
        /// <summary>When each player last spoke on the world channel (Misc.CdOfSendChatToWorld apart).</summary>
        public readonly Dictionary<int, DateTime> LastWorldChat = new Dictionary<int, DateTime>();
    }

    public class ChatHandlers
    {
        public const int MaxContentLength = 100;

        private readonly Server _server;
        private World World => _server.World;

        public ChatHandlers(Server server)
        {
            _server = server;
            server.Agent.On<SendChatToWorldMsg>(SendToWorld);
            server.Agent.On<SendChatToPlayerMsg>(SendToPlayer);
        }

        /// <summary>To every player in the game, the sender too (the world channel shows only what comes back).</summary>
        private void SendToWorld(Session s, SendChatToWorldMsg m)
        {
            var player = s.Player;
            int error = CheckContent(m.Content);
            if (error == EC.Success && player.Score < World.Misc.ScoreOfSendChatToWorld)
            {
                error = EC.ScoreNotEnough;
            }
            if (error == EC.Success && World.LastWorldChat.TryGetValue(player.UserId, out var last) && (DateTime.Now - last).TotalSeconds < World.Misc.CdOfSendChatToWorld)
            {
                error = EC.ChatSendTooFrequently;
            }
            if (error != EC.Success)
            {
                s.Send(new SendChatFailMsg { ErrorCode = error });
                return;
            }
            World.LastWorldChat[player.UserId] = DateTime.Now;
            var message = new ReceiveChatMessageMsg { Message = Message(ChatType.World, player, m.Content) };
            foreach (var session in World.Online.Values.Where(o => o.Player != null).ToList())
            {
                session.Send(message);
            }
        }

        /// <summary>To a friend who is online; the sender's own channel keeps its copy.</summary>
        private void SendToPlayer(Session s, SendChatToPlayerMsg m)
        {
            var receiver = World.SessionOf(m.ReceiverId);
            int error = CheckContent(m.Content);
            if (error == EC.Success)
            {
                error = !World.FriendsOf(s.Player.UserId).TryGetValue(m.ReceiverId, out var friend) || friend.State != FriendState.Normal ? EC.FriendNotExists
                    : receiver == null ? EC.ChatReceiverOffline
                    : EC.Success;
            }
            if (error != EC.Success)
            {
                s.Send(new SendChatFailMsg { ErrorCode = error });
                return;
            }
            receiver.Send(new ReceiveChatMessageMsg { Message = Message(ChatType.Player, s.Player, m.Content) });
        }

        private static int CheckContent(string content)
        {
            return string.IsNullOrWhiteSpace(content) || content.Length > MaxContentLength ? EC.InvalidArg : EC.Success;
        }

        /// <summary>Illegal words become '*', one per char.</summary>
        private ChatMessage Message(ChatType type, Player sender, string content)
        {
            var message = new ChatMessage { ChatType = type, Content = World.Words.Replace(content, '*') };
            message.Sender.CopyFrom(sender);
            return message;
        }
    }
}
