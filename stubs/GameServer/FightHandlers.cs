// Stand-in for the game server: fights on a map's board (linking tiles with the client's own LinkChecker, stalemate, timer, quit, rejoin, settlement).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using MessagePack;
using Models;
using Models.Msgs;

namespace GameServer
{
    /// <summary>One fight: the members' contexts, one grid per union, the state and its deadline.</summary>
    public partial class Fight
    {
        public long Id;
        public Map Map;
        public int StateId;
        public DateTime Deadline;
        public readonly List<FightContext> Contexts = new List<FightContext>();
        public readonly SortedList<int, LineGrid> Grids = new SortedList<int, LineGrid>();
        /// <summary>Members who quit before the end.</summary>
        public readonly HashSet<int> Quitters = new HashSet<int>();

        public bool Running => StateId == FightStateId.ReadyBattleState || StateId == FightStateId.BattlingState;

        public FightContext ContextOf(int userId) => Contexts.FirstOrDefault(c => c.UserId == userId);

        /// <summary>Members still in the fight who are real players.</summary>
        public IEnumerable<int> Humans => Contexts.Select(c => c.UserId).Where(id => !UserIdHelper.IsRobot(id) && !Quitters.Contains(id));

        public FightSyncData SyncData()
        {
            foreach (var status in Contexts.SelectMany(c => c.PropsSkillsStatus))
            {
                status.RemainMilliseconds = Math.Max(0, (int)(status.NextCanFireTime - DateTime.Now).TotalMilliseconds);
            }
            return new FightSyncData
            {
                Contexts = Contexts,
                StateId = StateId,
                RemainingTime = Math.Max(0, (long)(Deadline - DateTime.Now).TotalMilliseconds),
                LineGrids = Grids,
            };
        }

        /// <summary>
        /// Ranks the members: those who quit last; the winner union first, then unions by the tiles they left; within a union
        /// the one who cleared more first. Returns the user ids in ranking order (ranking 1 first).
        /// </summary>
        public List<int> Ranking(int winnerUnion)
        {
            return Contexts
                .OrderBy(c => Quitters.Contains(c.UserId) ? 1 : 0)
                .ThenBy(c => c.Union == winnerUnion ? 0 : 1)
                .ThenBy(c => Grids[c.Union].ValidCellsCount)
                .ThenByDescending(c => c.ErasedCellsCount)
                .Select(c => c.UserId).ToList();
        }

        /// <summary>
        /// A member links two tiles of the union's grid: refused unless fighting and LinkChecker finds a path (filled in);
        /// else both cells clear, and the member's cleared count and combo (kept within the map's ComboCountDownSecond) go up.
        /// </summary>
        public int Link(int userId, LinePoint start, LinePoint end, List<LinePoint> path)
        {
            var context = ContextOf(userId);
            if (StateId != FightStateId.BattlingState)
            {
                return EC.CurStateRejectConnectCell;
            }
            var grid = Grids[context.Union];
            if (!LinkChecker.Check(grid, start, end, path, 3))
            {
                return EC.InvalidCellTarget;
            }
            grid.GetCell(start).Clear();
            grid.GetCell(end).Clear();
            grid.ValidCellsCount -= 2;
            context.ErasedCellsCount += 2;
            context.ComboxCount = DateTime.Now <= context.ComboxDeadline ? context.ComboxCount + 1 : 1;
            context.ComboxDeadline = DateTime.Now.AddSeconds(Map.ComboCountDownSecond);
            context.MaxComboxCount = Math.Max(context.MaxComboxCount, context.ComboxCount);
            return EC.Success;
        }

        /// <summary>
        /// A member fires a props skill at a target. Refused by the skill's define: fire count used up (15000), in cooldown
        /// (15001), a target its Target does not allow (15002); for ZhaDan and ZhiNanZhen unless LinkChecker links the pair on
        /// the target's grid (15005); for ChongLie unless tiles are left (15006). Else the status counts the fire and enters
        /// the cooldown; ZhaDan clears the pair, ChongLie reshuffles the target's tiles (ZhiNanZhen only shows the pair).
        /// </summary>
        public int Fire(int attackerId, int targetId, ushort skillEntityId, LinePoint start, LinePoint end, IDictionary<string, PropsSkillDefine> defines, Random random)
        {
            var attacker = ContextOf(attackerId);
            var target = ContextOf(targetId);
            var status = attacker.PropsSkillsStatus.FirstOrDefault(s => s.SkillEntityId == skillEntityId);
            if (StateId != FightStateId.BattlingState)
            {
                return EC.CurStateRejectConnectCell;
            }
            if (status == null || !defines.TryGetValue(status.DefineName, out var define))
            {
                return EC.InvalidSkill;
            }
            if (define.MaxFireCount > 0 && status.FiredCount >= define.MaxFireCount)
            {
                return EC.PropsSkillCanFireCountIsZero;
            }
            if (DateTime.Now < status.NextCanFireTime)
            {
                return EC.PropsSkillInCdTime;
            }
            var kind = target == null ? 0 : targetId == attackerId ? PropsSkillCategory.Self : target.Union == attacker.Union ? PropsSkillCategory.SameUnion : PropsSkillCategory.NotSameUnion;
            if ((define.Target & kind) == 0)
            {
                return EC.InvalidSkillTarget;
            }
            var grid = Grids[target.Union];
            bool pairSkill = define.SkillType == PropsSkillType.ZhaDanSkill || define.SkillType == PropsSkillType.ZhiNanZhenSkill;
            if (pairSkill && !LinkChecker.Check(grid, start, end, new List<LinePoint>(), 3))
            {
                return EC.NotFoundCanLinkedCell;
            }
            if (define.SkillType == PropsSkillType.ChongLieSkill && grid.ValidCellsCount == 0)
            {
                return EC.NotFoundCellsCanResetPos;
            }
            status.FiredCount++;
            status.NextCanFireTime = DateTime.Now.AddMilliseconds(define.CDTime);
            status.RemainMilliseconds = define.CDTime;
            if (define.SkillType == PropsSkillType.ZhaDanSkill)
            {
                grid.GetCell(start).Clear();
                grid.GetCell(end).Clear();
                grid.ValidCellsCount -= 2;
                // 炸自己联盟的棋盘算自己消除的。
                attacker.ErasedCellsCount += target.Union == attacker.Union ? 2 : 0;
            }
            else if (define.SkillType == PropsSkillType.ChongLieSkill)
            {
                Reshuffle(grid, random);
            }
            return EC.Success;
        }

        /// <summary>The union with the fewest tiles left (the lowest union on a tie), among those with a member still there.</summary>
        public int LeadingUnion() => Grids.OrderBy(g => Contexts.Any(c => c.Union == g.Key && !Quitters.Contains(c.UserId)) ? 0 : 1)
            .ThenBy(g => g.Value.ValidCellsCount).ThenBy(g => g.Key).First().Key;

        /// <summary>
        /// Lays a board out from a map's shape (true = a tile): the map's cards in pairs, each card at most maxPairs pairs
        /// before the next card is used, shuffled until a pair can be linked.
        /// </summary>
        public static LineGrid Layout(bool[][] shape, string[] cards, int maxPairs, Random random)
        {
            var grid = new LineGrid { RowCount = shape.Length, ColCount = shape[0].Length };
            grid.Cells = new LineCell[grid.RowCount, grid.ColCount];
            int tiles = 0;
            for (int row = 0; row < grid.RowCount; row++)
            {
                for (int col = 0; col < grid.ColCount; col++)
                {
                    grid.Cells[row, col] = new LineCell { IsValid = shape[row][col] };
                    tiles += shape[row][col] ? 1 : 0;
                }
            }
            var names = new List<string>();
            for (int pair = 0; names.Count + 2 <= tiles; pair++)
            {
                string name = cards[pair / Math.Max(1, maxPairs) % cards.Length];
                names.Add(name);
                names.Add(name);
            }
            // 奇数格时最后一格留空。
            foreach (var cell in grid.Cells)
            {
                if (cell.IsValid && names.Count > 0)
                {
                    cell.DefineName = names[names.Count - 1];
                    names.RemoveAt(names.Count - 1);
                }
                else
                {
                    cell.Clear();
                }
            }
            grid.ValidCellsCount = grid.GetRemainCellCount();
            Reshuffle(grid, random);
            return grid;
        }

        /// <summary>Puts the remaining tiles in random order over the same cells, until a pair can be linked (a few tries).</summary>
        public static void Reshuffle(LineGrid grid, Random random)
        {
            var cells = grid.Cells.Cast<LineCell>().Where(c => c.IsValid).ToList();
            var names = cells.Select(c => c.DefineName).ToList();
            for (int tries = 0; tries < 100; tries++)
            {
                for (int i = names.Count - 1; i > 0; i--)
                {
                    int j = random.Next(i + 1);
                    (names[i], names[j]) = (names[j], names[i]);
                }
                for (int i = 0; i < cells.Count; i++)
                {
                    cells[i].DefineName = names[i];
                }
                if (cells.Count == 0 || !LineGrid.IsStalemate(grid))
                {
                    return;
                }
            }
        }
    }

    public partial class World
    {
        /// <summary>Every fight by id, ended ones too.</summary>
        public readonly Dictionary<long, Fight> Fights = new Dictionary<long, Fight>();
        private long _lastFightId;

        public long NewFightId() => ++_lastFightId;

        /// <summary>The running fight a player is in and has not quit, or null.</summary>
        public Fight FightOf(int userId) => Fights.Values.FirstOrDefault(f => f.Running && f.ContextOf(userId) != null && !f.Quitters.Contains(userId));
    }

    public class FightHandlers
    {
        private readonly Server _server;
        private readonly System.Threading.Timer _timer;
        private World World => _server.World;

        public FightHandlers(Server server)
        {
            _server = server;
            World.StartFight = StartFight;
            var agent = server.Agent;
            agent.On<ConnectLineCellReqMsg>(ConnectLineCell);
            agent.On<ReportStalemateReqMsg>(ReportStalemate);
            agent.On<FireSkillReqMsg>(FireSkill);
            agent.On<QuitFightReqMsg>(Quit);
            agent.On<ReturnFightReqMsg>(ReturnFight);
            // 客户端载入完战斗后报告；战斗数据已随开战推送，无需再答。
            agent.On<ReportReadyMsg>((s, m) => Logger.Instance.LogInfo("fight: {0} ready", s.Player.UserId));
            // 定时推进：准备 → 战斗 → 超时结算。
            _timer = new System.Threading.Timer(_ => Singleton<MessageLooper>.Instance.Post(Tick), null, 100, 100);
        }

        /// <summary>
        /// The client's own tables (maps, room schemes, names, score and division tables): in-process the client has started them already; run alone, the
        /// server starts them on UI/Resources/Config.
        /// </summary>
        public static void StartTables(Server server)
        {
            if (Singleton<MapManager>.Instance.Maps.Count == 0)
            {
                Singleton<ConfigManager>.Instance.Start(new ConfigFolder(server.ConfigDir));
                Singleton<MapManager>.Instance.Start();
                Singleton<RoomSchemeManager>.Instance.Start();
                Singleton<NameLibrary>.Instance.Start();
                Singleton<ScoreManager>.Instance.Start();
                Singleton<DivisionManager>.Instance.Start();
            }
        }

        private void StartFight(string mapName, List<List<int>> userIdsPerUnion)
        {
            StartTables(_server);
            var map = Singleton<MapManager>.Instance.GetMapByName(mapName);
            var fight = new Fight { Id = World.NewFightId(), Map = map, StateId = FightStateId.ReadyBattleState, Deadline = DateTime.Now.AddSeconds(map.ReadySeconds) };
            var shape = Singleton<ConfigManager>.Instance.Get<bool[][]>(map.LineGridFile[World.Random.Next(map.LineGridFile.Length)]);
            // 各方同一布局。
            var layout = Fight.Layout(shape, map.LineCards, map.DuplicatedCardMaxPair, World.Random);
            for (int union = 0; union < userIdsPerUnion.Count; union++)
            {
                fight.Grids.Add(union, layout.DeepClone());
                foreach (int userId in userIdsPerUnion[union])
                {
                    var context = new FightContext { SyncId = World.NewSyncId(), UserId = userId, Union = union, PropsSkillsStatus = new List<PropsSkillStatus>() };
                    for (int i = 0; map.IsPropsMode && i < map.PropsSkills.Length; i++)
                    {
                        context.PropsSkillsStatus.Add(new PropsSkillStatus { SyncId = World.NewSyncId(), UserId = userId, DefineName = map.PropsSkills[i], SkillEntityId = (ushort)(i + 1) });
                    }
                    if (World.Players.TryGetValue(userId, out var player))
                    {
                        (context.Nickname, context.HeadIcon, context.Sex, context.Score, context.DivisionExp) = (player.NickName, player.HeadIcon, player.Sex, player.Score, player.DivisionExp);
                    }
                    else if (World.Robots.TryGetValue(userId, out var robot))
                    {
                        (context.Nickname, context.HeadIcon, context.Sex, context.Score, context.DivisionExp) = (robot.NickName, robot.HeadIcon, robot.Sex, robot.Score, robot.DivisionExp);
                    }
                    fight.Contexts.Add(context);
                }
            }
            fight.Record(new ReplayRecord { RecordType = ReplayRecordType.InitLineGridLayout, LineGrid = layout.DeepClone() });
            fight.Record(new ReplayRecord { RecordType = ReplayRecordType.PlayerEnterGame, FightContexts = fight.Contexts });
            World.Fights.Add(fight.Id, fight);
            foreach (int userId in fight.Humans)
            {
                Enter(World.SessionOf(userId), fight);
            }
        }

        /// <summary>What a member's client needs to show the fight: the start, then the whole state.</summary>
        private static void Enter(Session s, Fight fight)
        {
            s?.Send(new NotifyStartFightMsg { MapName = fight.Map.Name });
            s?.Send(new RestoreSyncDataMsg { Data = fight.SyncData() });
        }

        private void ConnectLineCell(Session s, ConnectLineCellReqMsg m)
        {
            int userId = s.Player.UserId;
            var fight = World.FightOf(userId);
            var path = new List<LinePoint>();
            int error = fight == null ? EC.NotFighting : fight.Link(userId, m.StartPoint, m.EndPoint, path);
            s.Send(new ConnectLineCellRspMsg { ErrorCode = error });
            if (error != EC.Success)
            {
                return;
            }
            var context = fight.ContextOf(userId);
            var sessions = Sessions(fight).ToList();
            ClientSync.Update(sessions, context, nameof(FightContext.ComboxCount), context.ComboxCount);
            ClientSync.Update(sessions, context, nameof(FightContext.MaxComboxCount), context.MaxComboxCount);
            foreach (var session in sessions)
            {
                session.Send(new NotifyConnectLineCellMsg { OperatorId = userId, Union = context.Union, Path = path });
            }
            fight.Record(new ReplayRecord { RecordType = ReplayRecordType.ConnectLineCell, ConnectLineCellRecord = new ConnectCellRecord { OperatorId = userId, Union = context.Union, Path = path, Combo = context.ComboxCount, MaxCombo = context.MaxComboxCount } });
            if (fight.Grids[context.Union].ValidCellsCount == 0)
            {
                End(fight, context.Union);
            }
        }

        private void FireSkill(Session s, FireSkillReqMsg m)
        {
            int userId = s.Player.UserId;
            var fight = World.FightOf(userId);
            var defines = Singleton<ConfigManager>.Instance.Get<List<PropsSkillDefine>>("PropsSkillDefines.json").ToDictionary(d => d.Name);
            int error = fight == null ? EC.NotFighting : fight.Fire(userId, m.TargetUserId, m.SkillEntityId, m.StartPoint, m.EndPoint, defines, World.Random);
            s.Send(new FireSkillRspMsg { ErrorCode = error, SkillEntityId = m.SkillEntityId });
            if (error != EC.Success)
            {
                return;
            }
            var status = fight.ContextOf(userId).PropsSkillsStatus.First(x => x.SkillEntityId == m.SkillEntityId);
            var define = defines[status.DefineName];
            var target = fight.ContextOf(m.TargetUserId);
            var grid = fight.Grids[target.Union];
            var sessions = Sessions(fight).ToList();
            ClientSync.Update(sessions, status, nameof(PropsSkillStatus.FiredCount), status.FiredCount);
            ClientSync.Update(sessions, status, nameof(PropsSkillStatus.RemainMilliseconds), status.RemainMilliseconds);
            Broadcast(fight, new NotifyFireSkillMsg { AttackerId = userId, TargetId = m.TargetUserId, SkillEntityId = m.SkillEntityId, StartPoint = m.StartPoint, EndPoint = m.EndPoint });
            fight.Record(new ReplayRecord { RecordType = ReplayRecordType.FireSkill, FireSkillRecord = new FireSkillRecord { Attacker = userId, Target = m.TargetUserId, SkillName = define.DisplayName } });
            if (define.SkillType == PropsSkillType.ZhaDanSkill)
            {
                fight.Record(new ReplayRecord { RecordType = ReplayRecordType.FireSkillZhaDan, FireSkillZhaDanRecord = new ZhaDanSkillRecord { TargetUserId = target.UserId, Union = target.Union, StartPoint = m.StartPoint, EndPoint = m.EndPoint, Combo = target.ComboxCount, MaxCombo = target.MaxComboxCount } });
                if (grid.ValidCellsCount == 0)
                {
                    End(fight, target.Union);
                }
            }
            else if (define.SkillType == PropsSkillType.ChongLieSkill)
            {
                Reshuffled(fight, target.Union, m.SkillEntityId);
            }
        }

        /// <summary>A union's tiles were reshuffled: everyone gets the new grid (the push the client takes to replace a grid).</summary>
        private void Reshuffled(Fight fight, int union, ulong skillId)
        {
            Broadcast(fight, new NotifyFireChongLieSkillMsg { SkillId = skillId, Union = union, NewGrid = fight.Grids[union] });
            fight.Record(new ReplayRecord { RecordType = ReplayRecordType.FireSkillChongLie, FireChongLieSkillRecord = new ChongLieSkillRecord { Union = union, NewLineGrid = fight.Grids[union].DeepClone() } });
        }

        private void ReportStalemate(Session s, ReportStalemateReqMsg m)
        {
            var fight = World.FightOf(s.Player.UserId);
            if (fight == null || fight.ContextOf(s.Player.UserId).Union != m.Union)
            {
                return;
            }
            var grid = fight.Grids[m.Union];
            if (grid.ValidCellsCount > 0 && LineGrid.IsStalemate(grid))
            {
                Fight.Reshuffle(grid, World.Random);
                Reshuffled(fight, m.Union, 0);
            }
        }

        private void Quit(Session s, QuitFightReqMsg m)
        {
            int userId = s.Player.UserId;
            var fight = World.FightOf(userId);
            s.Send(new QuitFightRspMsg { ErrorCode = fight == null ? EC.NotFighting : EC.Success, MapName = fight?.Map.Name });
            if (fight == null)
            {
                return;
            }
            fight.Quitters.Add(userId);
            s.Send(new NotifyQuitFightMsg { MapName = fight.Map.Name });
            foreach (var session in Sessions(fight))
            {
                session.Send(new NotifyLeaveFightMsg { UserId = userId });
            }
            // 真人都退出了：战斗就此结束，不再结算。
            if (!fight.Humans.Any())
            {
                fight.StateId = FightStateId.BattleSettleState;
            }
        }

        private void ReturnFight(Session s, ReturnFightReqMsg m)
        {
            var fight = World.FightOf(s.Player.UserId);
            s.Send(new ReturnFightRspMsg { ErrorCode = fight == null ? EC.NotFighting : EC.Success });
            if (fight != null)
            {
                Enter(s, fight);
            }
        }

        private void Tick()
        {
            foreach (var fight in World.Fights.Values.Where(f => f.Running && DateTime.Now >= f.Deadline).ToList())
            {
                if (fight.StateId == FightStateId.ReadyBattleState)
                {
                    fight.StateId = FightStateId.BattlingState;
                    fight.Deadline = DateTime.Now.AddSeconds(fight.Map.SecondsLimit);
                    Broadcast(fight, new NotifyStateChangedMsg { StateId = fight.StateId, RemainingTime = fight.Map.SecondsLimit * 1000L });
                }
                else
                {
                    End(fight, fight.LeadingUnion());
                }
            }
        }

        /// <summary>
        /// Ends a fight: the state, then for each member still there the score, division and coin changes (ClientSync), the
        /// settle message of the map's mode, and NotifyQuitFightMsg.
        /// </summary>
        private void End(Fight fight, int winnerUnion)
        {
            fight.StateId = FightStateId.BattleendState;
            Broadcast(fight, new NotifyStateChangedMsg { StateId = fight.StateId });
            var rows = Settle(fight, winnerUnion, World.Players);
            fight.Record(new ReplayRecord { RecordType = ReplayRecordType.BattleOver });
            fight.StateId = FightStateId.BattleSettleState;
            foreach (int userId in fight.Humans)
            {
                var s = World.SessionOf(userId);
                var player = World.Players[userId];
                foreach (var property in new[] { nameof(Player.Score), nameof(Player.MaxScore), nameof(Player.DivisionExp), nameof(Player.MaxDivisionExp), nameof(Player.Coin),
                    nameof(Player.FunTimes), nameof(Player.FunWinTimes), nameof(Player.CompetitionTimes), nameof(Player.CompetitionWinTimes) })
                {
                    ClientSync.Update(s, player, property, typeof(Player).GetProperty(property).GetValue(player));
                }
                switch (fight.Map.GameMode)
                {
                    case GameMode.Fun:
                        s?.Send(new NotifyFunModeSettleMsg { WinnerUnion = winnerUnion, FightId = fight.Id, Results = rows });
                        break;
                    case GameMode.Competition:
                        s?.Send(new NotifyCompetitionModeSettleMsg { WinnerUnion = winnerUnion, FightId = fight.Id, Results = Same<CompetitionModeSettleInfo>(rows) });
                        break;
                    case GameMode.Room:
                        s?.Send(new NotifyRoomModeSettleMsg { WinnerUnion = winnerUnion, FightId = fight.Id, Results = Same<RoomModeSettleInfo>(rows) });
                        break;
                    default:
                        s?.Send(new NotifyFastSpeedModeSettleMsg { WinnerUnion = winnerUnion, FightId = fight.Id, Results = Same<FastSpeedModeSettleInfo>(rows) });
                        break;
                }
                s?.Send(new NotifyQuitFightMsg { MapName = fight.Map.Name });
            }
        }

        /// <summary>
        /// The settle rows in ranking order (from 1). The winners gain the map's WinnerExp, the others its LoserExp, those who
        /// quit nothing, as score (competition: division exp) and coin; slot 8 is the player's total after the gain. A fun or
        /// competition fight counts for each player in that mode, and as a win for the winners who stayed.
        /// </summary>
        public static List<FunModeSettleInfo> Settle(Fight fight, int winnerUnion, IDictionary<int, Player> players)
        {
            var rows = new List<FunModeSettleInfo>();
            var ranking = fight.Ranking(winnerUnion);
            foreach (int userId in ranking)
            {
                var context = fight.ContextOf(userId);
                var grid = fight.Grids[context.Union];
                int gain = fight.Quitters.Contains(userId) ? 0 : context.Union == winnerUnion ? fight.Map.WinnerExp : fight.Map.LoserExp;
                int total = gain;
                if (players.TryGetValue(userId, out var player))
                {
                    player.Coin += gain;
                    bool won = !fight.Quitters.Contains(userId) && context.Union == winnerUnion;
                    if (fight.Map.GameMode == GameMode.Competition)
                    {
                        player.CompetitionTimes++;
                        player.CompetitionWinTimes += won ? 1 : 0;
                        total = player.DivisionExp += gain;
                        player.MaxDivisionExp = Math.Max(player.MaxDivisionExp, player.DivisionExp);
                    }
                    else
                    {
                        if (fight.Map.GameMode == GameMode.Fun)
                        {
                            player.FunTimes++;
                            player.FunWinTimes += won ? 1 : 0;
                        }
                        total = player.Score += gain;
                        player.MaxScore = Math.Max(player.MaxScore, player.Score);
                    }
                }
                rows.Add(new FunModeSettleInfo
                {
                    UserId = userId,
                    Union = context.Union,
                    UnionErasedCellsCount = grid.ErasedCellsCount,
                    PersonalErasedCellsCount = context.ErasedCellsCount,
                    ValidCellsMaxCount = grid.ValidCellsMaxCount,
                    MaxComboxCount = context.MaxComboxCount,
                    Score = gain,
                    Ranking = rows.Count + 1,
                    TotalScore = total,
                });
            }
            return rows;
        }

        /// <summary>The four modes' settle rows share one layout (keys 0-8), so a row list reads as another mode's.</summary>
        private static List<T> Same<T>(List<FunModeSettleInfo> rows) => MessagePackSerializer.Deserialize<List<T>>(MessagePackSerializer.Serialize(rows));

        private IEnumerable<Session> Sessions(Fight fight) => fight.Humans.Select(World.SessionOf).Where(s => s != null);

        private void Broadcast<T>(Fight fight, T msg) where T : struct
        {
            foreach (var s in Sessions(fight))
            {
                s.Send(msg);
            }
        }

        /// <summary>The config files of a folder, as the client's loader gives them.</summary>
        private class ConfigFolder : IConfigLoader
        {
            private readonly string _dir;

            public ConfigFolder(string dir)
            {
                _dir = dir;
            }

            public string Load(string file) => File.Exists(Path.Combine(_dir, file)) ? File.ReadAllText(Path.Combine(_dir, file)) : null;
        }
    }
}
