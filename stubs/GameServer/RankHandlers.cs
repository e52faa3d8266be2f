// Stand-in for the game server: score and division rankings of the world's players (this week, last week, top; this season, last season, top).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Common;
using MessagePack;
using Models;
using Models.Msgs;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class World
    {
        /// <summary>The score ranking as it stood when last week ended (empty until a week ends while the server runs).</summary>
        public List<ScoreRank> LastWeekScoreRanks = new List<ScoreRank>();
        /// <summary>The division ranking as it stood when last season (a calendar month) ended.</summary>
        public List<DivisionRank> LastSeasonDivisionRanks = new List<DivisionRank>();
    }

    public class RankHandlers
    {
        private const int MaxRankCount = 100;

        private readonly Server _server;
        private readonly List<Timer> _timers = new List<Timer>();
        private World World => _server.World;

        public RankHandlers(Server server)
        {
            _server = server;
            server.Agent.On<GetScoreRanksReqMsg>(GetScoreRanks);
            server.Agent.On<GetDivisionRanksReqMsg>(GetDivisionRanks);
            // 周一零点结束一周，每月一日零点结束一个赛季。
            EveryPeriod(now => now.Date.AddDays(7 - ((int)now.DayOfWeek + 6) % 7), EndWeek);
            EveryPeriod(now => new DateTime(now.Year, now.Month, 1).AddMonths(1), EndSeason);
        }

        /// <summary>Keeps this week's score ranking as last week's.</summary>
        public void EndWeek() => World.LastWeekScoreRanks = ScoreRanks(p => p.Score);

        /// <summary>Keeps this season's division ranking as last season's.</summary>
        public void EndSeason() => World.LastSeasonDivisionRanks = DivisionRanks(p => p.DivisionExp);

        private void GetScoreRanks(Session s, GetScoreRanksReqMsg m)
        {
            var player = s.Player;
            List<ScoreRank> ranks = m.Type == ScoreRankType.ThisWeek ? ScoreRanks(p => p.Score)
                : m.Type == ScoreRankType.LastWeek ? World.LastWeekScoreRanks
                : m.Type == ScoreRankType.Top ? ScoreRanks(p => p.MaxScore)
                : null;
            if (ranks == null || player == null)
            {
                s.Send(new GetScoreRanksRspMsg { ErrorCode = player == null ? EC.RoleNotExists : EC.InvalidArg, Type = m.Type });
                return;
            }
            // 不在榜上：名次为 0，积分为当前榜的口径（上周榜没有记录则为 0）。
            var mine = ranks.FirstOrDefault(r => r.UserId == player.UserId) ?? new ScoreRank
            {
                Score = m.Type == ScoreRankType.ThisWeek ? player.Score : m.Type == ScoreRankType.Top ? player.MaxScore : 0,
                WinRate = Rate(player.FunWinTimes, player.FunTimes),
            };
            if (mine.Place == 0)
            {
                mine.CopyFrom(player);
            }
            var top = ranks.Take(MaxRankCount).ToList();
            long tag = ChangeTag(top, mine);
            // 与客户端缓存相同：不再发送列表。
            bool same = m.ChangeTag != 0 && m.ChangeTag == tag;
            s.Send(new GetScoreRanksRspMsg { ErrorCode = EC.Success, Type = m.Type, Ranks = same ? null : top, MyRank = same ? null : mine, ChangeTag = tag });
        }

        private void GetDivisionRanks(Session s, GetDivisionRanksReqMsg m)
        {
            var player = s.Player;
            List<DivisionRank> ranks = m.Type == DivisionRankType.ThisSeason ? DivisionRanks(p => p.DivisionExp)
                : m.Type == DivisionRankType.LastSeason ? World.LastSeasonDivisionRanks
                : m.Type == DivisionRankType.Top ? DivisionRanks(p => p.MaxDivisionExp)
                : null;
            if (ranks == null || player == null)
            {
                s.Send(new GetDivisionRanksRspMsg { ErrorCode = player == null ? EC.RoleNotExists : EC.InvalidArg, Type = m.Type });
                return;
            }
            var mine = ranks.FirstOrDefault(r => r.UserId == player.UserId) ?? new DivisionRank
            {
                DivisionExp = m.Type == DivisionRankType.ThisSeason ? player.DivisionExp : m.Type == DivisionRankType.Top ? player.MaxDivisionExp : 0,
                WinRate = Rate(player.CompetitionWinTimes, player.CompetitionTimes),
            };
            if (mine.Place == 0)
            {
                mine.CopyFrom(player);
            }
            var top = ranks.Take(MaxRankCount).ToList();
            long tag = ChangeTag(top, mine);
            bool same = m.ChangeTag != 0 && m.ChangeTag == tag;
            s.Send(new GetDivisionRanksRspMsg { ErrorCode = EC.Success, Type = m.Type, Ranks = same ? null : top, MyRank = same ? null : mine, ChangeTag = tag });
        }

        /// <summary>Players at or above the threshold, highest first, equal values by user id; places from 1.</summary>
        private List<ScoreRank> ScoreRanks(Func<Player, int> score)
        {
            return World.Players.Values.Where(p => score(p) >= World.Misc.ScoreOfScoreRanks).OrderByDescending(score).ThenBy(p => p.UserId).Select((p, i) =>
            {
                var rank = new ScoreRank { Place = i + 1, Score = score(p), WinRate = Rate(p.FunWinTimes, p.FunTimes) };
                rank.CopyFrom(p);
                return rank;
            }).ToList();
        }

        private List<DivisionRank> DivisionRanks(Func<Player, int> exp)
        {
            return World.Players.Values.Where(p => exp(p) >= World.Misc.DivisionExpOfDivisionRanks).OrderByDescending(exp).ThenBy(p => p.UserId).Select((p, i) =>
            {
                var rank = new DivisionRank { Place = i + 1, DivisionExp = exp(p), WinRate = Rate(p.CompetitionWinTimes, p.CompetitionTimes) };
                rank.CopyFrom(p);
                return rank;
            }).ToList();
        }

        /// <summary>Win rate in whole percent, as PlayerInfo shows it.</summary>
        private static float Rate(int winTimes, int times) => times <= 0 ? 0 : (float)Math.Round(100f * winTimes / times, 0);

        /// <summary>A hash of what the reply carries, so an unchanged ranking is known by its tag (never 0).</summary>
        private static long ChangeTag<T>(List<T> ranks, T mine)
        {
            long hash = -3750763034362895579;
            foreach (byte b in MessagePackSerializer.Serialize(ranks).Concat(MessagePackSerializer.Serialize(mine)))
            {
                hash = (hash ^ b) * 1099511628211;
            }
            return hash == 0 ? 1 : hash;
        }

        /// <summary>Runs the action on the message loop when each period ends; next gives the end of the period that holds a time.</summary>
        private void EveryPeriod(Func<DateTime, DateTime> next, Action action)
        {
            Timer timer = null;
            timer = new Timer(_ => Singleton<MessageLooper>.Instance.Post(() =>
            {
                action();
                timer.Change(next(DateTime.Now) - DateTime.Now, Timeout.InfiniteTimeSpan);
            }), null, next(DateTime.Now) - DateTime.Now, Timeout.InfiniteTimeSpan);
            _timers.Add(timer);
        }
    }
}
