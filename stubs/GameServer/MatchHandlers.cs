// Stand-in for the game server: quick matching on a map; after a delay stand-in opponents (that never act) fill the empty seats.
using System;
using System.Collections.Generic;
using System.Linq;
using BaseTypes;
using Common;
using Models;
using Models.Msgs;

namespace GameServer
{
    public partial class World
    {
        /// <summary>Rounds still being matched, each on one map.</summary>
        public readonly List<FightMatchRound> MatchRounds = new List<FightMatchRound>();
        /// <summary>Stand-in opponents' public info by their user id (below zero, as UserIdHelper.IsRobot says).</summary>
        public readonly Dictionary<int, PlayerInfo> Robots = new Dictionary<int, PlayerInfo>();
        private int _lastRobotId;

        public int NewRobotId() => --_lastRobotId;

        public FightMatchRound MatchRoundOf(int userId) => MatchRounds.FirstOrDefault(r => r.GetMemberByUserId(userId) != null);
    }

    public class MatchHandlers
    {
        private readonly Server _server;
        private readonly System.Threading.Timer _timer;
        private World World => _server.World;

        public MatchHandlers(Server server)
        {
            _server = server;
            server.Agent.On<StartFightQuickMatchReqMsg>(StartQuickMatch);
            server.Agent.On<StopFightMatchReqMsg>((s, m) => s.Send(new StopFightMatchRspMsg { ErrorCode = StopMatch(s.Player.UserId) }));
            server.Agent.OnClosed += s =>
            {
                if (s.Player != null)
                {
                    StopMatch(s.Player.UserId);
                }
            };
            // 定时检查：等待超时的轮次用替身对手补满。
            _timer = new System.Threading.Timer(_ => Singleton<MessageLooper>.Instance.Post(FillRounds), null, 100, 100);
        }

        private void StartQuickMatch(Session s, StartFightQuickMatchReqMsg m)
        {
            FightHandlers.StartTables(_server);
            string mapName = m.MapName;
            var map = Singleton<MapManager>.Instance.GetMapByName(mapName);
            var scheme = map == null ? null : Singleton<RoomSchemeManager>.Instance.GetSchemeByName(map.RoomScheme);
            int userId = s.Player.UserId;
            int error = map == null || !map.Enabled || scheme == null || !scheme.CanMatch ? EC.InvalidArg
                : World.MatchRoundOf(userId) != null || World.FightOf(userId) != null ? EC.InvalidOperation : EC.Success;
            s.Send(new StartFightQuickMatchRspMsg { ErrorCode = error });
            if (error != EC.Success)
            {
                return;
            }
            // 同一地图的玩家进同一轮，人少的队伍先坐。
            var round = World.MatchRounds.FirstOrDefault(r => r.MapName == mapName && r.TotalMemberCount < r.MaxTotalMemberCount);
            if (round == null)
            {
                int total = scheme.TeamCount * scheme.MemberCountPerTeam;
                round = new FightMatchRound(mapName, scheme.TeamCount, scheme.MemberCountPerTeam, total, ClientDeviceType.Undefined);
                round.MatchRobotNextTime = DateTime.Now.AddSeconds(_server.Settings.MatchFillSeconds);
                World.MatchRounds.Add(round);
            }
            var info = new PlayerInfo();
            info.CopyFrom(s.Player);
            Join(round, new FightMatchMember { UserId = userId, Info = info, StartTime = DateTime.Now });
            s.Send(new NotifyStartFightMatchMsg { Round = round });
            Notify(round, userId, new NotifyFightMatchRoundChangedMsg { Round = round });
            if (round.TotalMemberCount == round.MaxTotalMemberCount)
            {
                Success(round);
            }
        }

        private int StopMatch(int userId)
        {
            var round = World.MatchRoundOf(userId);
            if (round == null)
            {
                return EC.InvalidOperation;
            }
            foreach (var team in round.Teams)
            {
                team.Groups.RemoveAll(g => g.GetMemberByUserId(userId) != null);
            }
            World.SessionOf(userId)?.Send(new NotifyStopFightMatchMsg());
            if (!Humans(round).Any())
            {
                World.MatchRounds.Remove(round);
            }
            Notify(round, 0, new NotifyFightMatchRoundChangedMsg { Round = round });
            return EC.Success;
        }

        private static void Join(FightMatchRound round, FightMatchMember member)
        {
            var group = new FightMatchGroup { IsRobot = member.IsRobot };
            group.Members.Add(member);
            round.Teams.Where(t => t.TotalMemberCount < round.MemberCountPerTeam).OrderBy(t => t.TotalMemberCount).First().Groups.Add(group);
        }

        private void FillRounds()
        {
            foreach (var round in World.MatchRounds.Where(r => DateTime.Now >= r.MatchRobotNextTime).ToList())
            {
                while (round.TotalMemberCount < round.MaxTotalMemberCount)
                {
                    var robot = new PlayerInfo { UserId = World.NewRobotId(), NickName = Singleton<NameLibrary>.Instance.RandName() };
                    robot.HeadIcon = World.HeadIcons.Length > 0 ? World.HeadIcons[World.Random.Next(World.HeadIcons.Length)] : null;
                    World.Robots[robot.UserId] = robot;
                    Join(round, new FightMatchMember { UserId = robot.UserId, Info = robot, StartTime = DateTime.Now });
                }
                Notify(round, 0, new NotifyFightMatchRoundChangedMsg { Round = round });
                Success(round);
            }
        }

        private void Success(FightMatchRound round)
        {
            World.MatchRounds.Remove(round);
            Notify(round, 0, new NotifyFightMatchSuccessMsg());
            World.StartFight(round.MapName, round.Teams.Select(t => t.Groups.SelectMany(g => g.Members).Select(m => m.UserId).ToList()).ToList());
        }

        private static IEnumerable<int> Humans(FightMatchRound round)
        {
            var ids = new List<int>();
            round.Foreach(m =>
            {
                if (!m.IsRobot)
                {
                    ids.Add(m.UserId);
                }
                return true;
            });
            return ids;
        }

        /// <summary>Sends to every player of the round except one (0 = nobody left out).</summary>
        private void Notify<T>(FightMatchRound round, int except, T msg) where T : struct
        {
            foreach (int userId in Humans(round).Where(id => id != except))
            {
                World.SessionOf(userId)?.Send(msg);
            }
        }
    }
}
