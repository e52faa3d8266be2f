// Stand-in for the game server: its in-memory world (no persistence).
using System;
using System.Collections.Generic;
using System.Linq;
using Models;
using ToolGood.Words;

namespace GameServer
{
    public class Account
    {
        public string Name;
        public string Password;
        public bool IsGuest;
        public bool IsRealName;
        public string IdCard;
        public int Age;
        public DateTime PlayDay;
        public double PlayedSeconds;
        public Player Player;
    }

    public class SmsCode
    {
        public string Code;
        public DateTime ExpiredTime;
    }

    public partial class World
    {
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        /// <summary>Issued SMS codes by phone account ("86_mobile").</summary>
        public readonly Dictionary<string, SmsCode> SmsCodes = new Dictionary<string, SmsCode>();
        public readonly Dictionary<int, Player> Players = new Dictionary<int, Player>();
        /// <summary>Logged-in sessions by account name.</summary>
        public readonly Dictionary<string, Session> Online = new Dictionary<string, Session>();
        public readonly Random Random = new Random();
        public string[] IllegalKeywords = new string[0];
        /// <summary>The word filter over IllegalKeywords (set up once they are loaded).</summary>
        public readonly IllegalWordsSearch Words = new IllegalWordsSearch();
        public string[] HeadIcons = new string[0];
        /// <summary>Limits and costs from Misc.json.</summary>
        public Misc Misc = new Misc();
        private int _lastUserId = 100000;
        private long _lastSyncId;

        /// <summary>After EnterGameRspMsg for a session with a role, and after CreateRoleRspMsg for a new role.</summary>
        public Action<Session> OnEnterGame;
        public Action<Session> OnRoleCreated;
        /// <summary>After a player's public info (nickname, head icon, sex, age, signature...) changed.</summary>
        public Action<Player> OnPlayerInfoChanged;
        /// <summary>Starts a fight on a map for the given user ids of each union (index = union).</summary>
        public Action<string, List<List<int>>> StartFight;

        private const int MaxNickNameLength = 16;

        public int NewUserId() => ++_lastUserId;

        /// <summary>Empty, too long, blank or control characters, or an illegal word.</summary>
        public int CheckNickName(string name)
        {
            return name.Length == 0 ? EC.InvalidArg
                : name.Length > MaxNickNameLength ? EC.NickNameTooLong
                : name.Any(c => char.IsControl(c) || char.IsWhiteSpace(c)) || Words.ContainsAny(name) ? EC.NickNameContainsInvalidChar
                : EC.Success;
        }

        /// <summary>The logged-in session of a player, or null.</summary>
        public Session SessionOf(int userId) => Online.Values.FirstOrDefault(s => s.Player != null && s.Player.UserId == userId);
        public long NewSyncId() => ++_lastSyncId;
    }
}
