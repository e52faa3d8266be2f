// Stand-in for the game server: its in-memory world (no persistence).
using System;
using System.Collections.Generic;
using Models;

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

    public class World
    {
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        /// <summary>Issued SMS codes by phone account ("86_mobile").</summary>
        public readonly Dictionary<string, SmsCode> SmsCodes = new Dictionary<string, SmsCode>();
        public readonly Dictionary<int, Player> Players = new Dictionary<int, Player>();
        /// <summary>Logged-in sessions by account name.</summary>
        public readonly Dictionary<string, Session> Online = new Dictionary<string, Session>();
        public readonly Random Random = new Random();
        public string[] IllegalKeywords = new string[0];
        public string[] HeadIcons = new string[0];
        private int _lastUserId = 100000;
        private long _lastSyncId;

        public int NewUserId() => ++_lastUserId;
        public long NewSyncId() => ++_lastSyncId;
    }
}
