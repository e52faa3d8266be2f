// Stand-in for the game server: quick matching on a map, and a room's matching (rooms whose scheme can match); after a delay
// stand-in opponents (that never act) fill the empty seats.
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
            server.Agent.On<StartFightMatchReqMsg>(StartRoomMatch);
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
            var round = World.MatchRounds.FirstOrDefault(r => r.MapName == mapName && r.TotalMemberCount < r.MaxTotalMemberCount) ?? NewRound(mapName, scheme);
            var info = new PlayerInfo();
            info.CopyFrom(s.Player);
            Join(round, new FightMatchMember { UserId = userId, Info = info, StartTime = DateTime.Now });
            s.Send(new NotifyStartFightMatchMsg { Round = round });
            Notify(round, new[] { userId }, new NotifyFightMatchRoundChangedMsg { Round = round });
            if (round.TotalMemberCount == round.MaxTotalMemberCount)
            {
                Success(round);
            }
        }

        /// <summary>
        /// The owner of a room whose scheme can match, with every member ready and none matching or fighting, puts the room into
        /// a round on the room's map: each room team is one group in a round team of its own, so its members fight on one side.
        /// </summary>
        private void StartRoomMatch(Session s, StartFightMatchReqMsg m)
        {
            FightHandlers.StartTables(_server);
            var room = World.RoomOf(s.Player.UserId);
            var map = room?.Map;
            var scheme = map == null ? null : Singleton<RoomSchemeManager>.Instance.GetSchemeByName(map.RoomScheme);
            // 每个有人的房间队伍一组，人多的先排。
            var groups = room?.Teams.Select(t => t.Members.Where(x => x.State != RoomMemberState.Empty).ToList()).Where(g => g.Count > 0).OrderByDescending(g => g.Count).ToList();
            int error = room == null ? EC.NotFoundRoom
                : !room.GetMemberByUserId(s.Player.UserId).IsOwner ? EC.IsNotRoomOwner
                : scheme == null || room.Scheme == null || !room.Scheme.CanMatch ? EC.InvalidOperation
                : !room.IsReady ? EC.AllMustBeReady
                : groups.Any(g => g.Any(x => World.FightOf(x.UserId) != null)) ? EC.RoomIsFighting
                : groups.Any(g => g.Any(x => World.MatchRoundOf(x.UserId) != null)) ? EC.InvalidOperation
                : EC.Success;
            s.Send(new StartFightMatchRspMsg { ErrorCode = error });
            if (error != EC.Success)
            {
                return;
            }
            var round = World.MatchRounds.FirstOrDefault(r => r.MapName == map.Name && Place(r, groups) != null) ?? NewRound(map.Name, scheme);
            var teams = Place(round, groups);
            for (int i = 0; i < groups.Count; i++)
            {
                var group = new FightMatchGroup();
                group.Members.AddRange(groups[i].Select(x => new FightMatchMember { UserId = x.UserId, Info = x.Info, StartTime = DateTime.Now }));
                teams[i].Groups.Add(group);
            }
            var ids = groups.SelectMany(g => g.Select(x => x.UserId)).ToList();
            Logger.Instance.LogInfo("room {0} matching on {1}", room.Id, map.Name);
            foreach (int userId in ids)
            {
                World.SessionOf(userId)?.Send(new NotifyStartFightMatchMsg { Round = round });
            }
            Notify(round, ids, new NotifyFightMatchRoundChangedMsg { Round = round });
            if (round.TotalMemberCount == round.MaxTotalMemberCount)
            {
                Success(round);
            }
        }

        /// <summary>One round team for each group, in order, with seats enough for it and no other group's; null if they don't fit.</summary>
        private static List<FightMatchTeam> Place(FightMatchRound round, List<List<RoomMember>> groups)
        {
            var teams = new List<FightMatchTeam>();
            foreach (var group in groups)
            {
                var team = round.Teams.Except(teams).Where(t => round.MemberCountPerTeam - t.TotalMemberCount >= group.Count).OrderBy(t => t.TotalMemberCount).FirstOrDefault();
                if (team == null)
                {
                    return null;
                }
                teams.Add(team);
            }
            return teams;
        }

        private FightMatchRound NewRound(string mapName, RoomScheme scheme)
        {
            int total = scheme.TeamCount * scheme.MemberCountPerTeam;
            var round = new FightMatchRound(mapName, scheme.TeamCount, scheme.MemberCountPerTeam, total, ClientDeviceType.Undefined);
            round.MatchRobotNextTime = DateTime.Now.AddSeconds(_server.Settings.MatchFillSeconds);
            World.MatchRounds.Add(round);
            return round;
        }

        /// <summary>A player stops matching; a room's member stops it for the room's members in the round too.</summary>
        private int StopMatch(int userId)
        {
            var round = World.MatchRoundOf(userId);
            if (round == null)
            {
                return EC.InvalidOperation;
            }
            var room = World.RoomOf(userId);
            var ids = Humans(round).Where(id => id == userId || room?.GetMemberByUserId(id) != null).ToList();
            foreach (var team in round.Teams)
            {
                team.Groups.RemoveAll(g => g.Members.Any(x => ids.Contains(x.UserId)));
            }
            foreach (int id in ids)
            {
                World.SessionOf(id)?.Send(new NotifyStopFightMatchMsg());
            }
            if (!Humans(round).Any())
            {
                World.MatchRounds.Remove(round);
            }
            Notify(round, new int[0], new NotifyFightMatchRoundChangedMsg { Round = round });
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
                Notify(round, new int[0], new NotifyFightMatchRoundChangedMsg { Round = round });
                Success(round);
            }
        }

        private void Success(FightMatchRound round)
        {
            World.MatchRounds.Remove(round);
            Notify(round, new int[0], new NotifyFightMatchSuccessMsg());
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

        /// <summary>Sends to every player of the round except those given.</summary>
        private void Notify<T>(FightMatchRound round, ICollection<int> except, T msg) where T : struct
        {
            foreach (int userId in Humans(round).Where(id => !except.Contains(id)))
            {
                World.SessionOf(userId)?.Send(msg);
            }
        }
    }
}
