/*
 * Tracks the players in the session, keyed and ordered by user id, and remembers which one is the
 * local player. Adding or removing a player also adds it to or removes it from ClientSyncManager
 * and raises the matching event. All players are cleared on disconnect and on Stop.
 */
using Common;
using Models;
using System;
using System.Collections.Generic;
using System.Linq;
using AppCore.Utility;
using Network;

namespace AppCore
{
    public class PlayerManager : Singleton<PlayerManager>
    {
        /// <summary>
        /// A SortedList keeps Players in ascending user-id order.
        /// </summary>
        private readonly SortedList<int, Player> _players = new SortedList<int, Player>();

        public IList<Player> Players => _players.Values;

        public Player MyPlayer { get; private set; }

        /// <summary>
        /// Yields 0 while there is no local player.
        /// </summary>
        public static int MyUserId => Instance.MyPlayer?.UserId ?? 0;

        public Action<PlayerManager, Player> OnAddPlayer { get; set; }

        public Action<PlayerManager, Player> OnRemovePlayer { get; set; }

        public void Start()
        {
            NetClientServiceManager.Instance.OnDisconnected += ServiceManagerDisconnected;
        }

        public void Stop()
        {
            ClearPlayers();
            NetClientServiceManager.Instance.OnDisconnected -= ServiceManagerDisconnected;
        }

        public void AddPlayer(Player player, bool isSelf = false)
        {
            // A second add for an existing user id is ignored entirely: no sync registration, no
            // event, and isSelf is not applied.
            if (!_players.ContainsKey(player.UserId))
            {
                _players.Add(player.UserId, player);
                ClientSyncManager.Instance.AddSyncObject(player);
                if (isSelf)
                {
                    MyPlayer = player;
                }
                OnAddPlayer?.Invoke(this, player);
            }
        }

        public void RemovePlayer(int userId)
        {
            if (_players.TryGetValue(userId, out var player))
            {
                _players.Remove(userId);
                // Losing the local player resets MyPlayer, so MyUserId falls back to 0.
                if (player == MyPlayer)
                {
                    MyPlayer = null;
                }
                ClientSyncManager.Instance.RemoveSyncObject(player);
                OnRemovePlayer?.Invoke(this, player);
            }
        }

        public void ClearPlayers()
        {
            // Removing the first key one at a time, instead of iterating the list, avoids changing
            // the collection while enumerating it, and gives each player the same sync removal and
            // event as a single removal.
            while (_players.Count > 0)
            {
                RemovePlayer(_players.First().Key);
            }
        }

        private void ServiceManagerDisconnected(NetClientServiceManager sender)
        {
            ClearPlayers();
        }
    }
}
