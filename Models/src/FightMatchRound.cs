/*
 * Describes one match being assembled as a tree of teams, each holding groups of members, together
 * with the map and the size limits. The rating fields are integer averages that the Evaluate
 * methods compute from the current members, so they go stale until those methods are run again
 * after members change. The counts and MaxElapsedTime walk the whole tree on every read instead of
 * caching. Only Teams, MapName and the three size fields are serialized.
 */
using System;
using System.Collections.Generic;
using BaseTypes;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    [MessagePackObject]
    public class FightMatchRound
    {
        /// <summary>
        /// The parameterized constructor creates TeamCount empty teams; the parameterless one
        /// leaves the list empty.
        /// </summary>
        [Key(0)]
        public List<FightMatchTeam> Teams { get; set; }

        [Key(1)]
        public string MapName { get; set; }

        [Key(2)]
        public int TeamCount { get; set; }

        [Key(3)]
        public int MemberCountPerTeam { get; set; }

        [Key(4)]
        public int MaxTotalMemberCount { get; set; }

        [JsonIgnore]
        [IgnoreMember]
        public int ScoreLevel { get; set; }

        [JsonIgnore]
        [IgnoreMember]
        public int Division { get; set; }

        [JsonIgnore]
        [IgnoreMember]
        public int DivisionLevel { get; set; }

        [JsonIgnore]
        [IgnoreMember]
        public ClientDeviceType DeviceType { get; set; }

        /// <summary>
        /// Resolved from MapManager by MapName on every access, not cached.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public Map Map => Singleton<MapManager>.Instance.GetMapByName(MapName);

        /// <summary>
        /// Counts groups across all teams, including groups with no members unless
        /// RemoveEmptyGroups has run.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int TotalGroupCount
        {
            get
            {
                var totalGroupCount = 0;
                foreach (var team in Teams)
                {
                    totalGroupCount += team.Groups.Count;
                }

                return totalGroupCount;
            }
        }

        /// <summary>
        /// Counts groups whose IsRobot is true; for example, teams holding [robot, human] and
        /// [robot] give 2.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int RobotGroupCount
        {
            get
            {
                var robotGroupCount = 0;
                foreach (var team in Teams)
                {
                    foreach (var group in team.Groups)
                    {
                        if (group.IsRobot)
                            ++robotGroupCount;
                    }
                }

                return robotGroupCount;
            }
        }

        /// <summary>
        /// Sums each team's TotalMemberCount, so every group's Members list is walked per read;
        /// nothing here limits it to MaxTotalMemberCount.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int TotalMemberCount
        {
            get
            {
                var totalMemberCount = 0;
                foreach (var team in Teams)
                {
                    totalMemberCount += team.TotalMemberCount;
                }

                return totalMemberCount;
            }
        }

        /// <summary>
        /// Longest wait among all members in seconds, or 0 when there are none; with members
        /// waiting 3.5 s and 12 s it returns 12.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public double MaxElapsedTime
        {
            get
            {
                var maxElapsedTime = 0.0;
                foreach (var team in Teams)
                    foreach (var group in team.Groups)
                        foreach (var member in group.Members)
                        {
                            if (maxElapsedTime < member.ElapsedTime)
                                maxElapsedTime = member.ElapsedTime;
                        }

                return maxElapsedTime;
            }
        }

        /// <summary>
        /// Kept only in memory; nothing in this class sets or reads it.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public DateTime MatchRobotNextTime { get; set; }

        public FightMatchRound()
        {
            Teams = new List<FightMatchTeam>();
        }

        /// <summary>
        /// A teamCount of zero or less adds no teams; MaxTotalMemberCount is stored as given and
        /// not checked against teamCount times memberCountPerTeam.
        /// </summary>
        public FightMatchRound(string mapName, int teamCount, int memberCountPerTeam, int maxTotalMemberCount, ClientDeviceType deviceType)
        {
            MapName = mapName;
            TeamCount = teamCount;
            MemberCountPerTeam = memberCountPerTeam;
            MaxTotalMemberCount = maxTotalMemberCount;
            DeviceType = deviceType;

            Teams = new List<FightMatchTeam>();
            for (var i = 0; i < teamCount; ++i)
            {
                Teams.Add(new FightMatchTeam());
            }
        }

        /// <summary>
        /// Drops the teams themselves, not just their members, so Teams.Count no longer matches
        /// TeamCount; the size fields and ratings are left unchanged.
        /// </summary>
        public void Clear()
        {
            Teams.Clear();
            MapName = string.Empty;
        }

        /// <summary>
        /// Searches teams in list order and returns the first match, or null when no team has the
        /// user.
        /// </summary>
        public FightMatchMember GetMemberByUserId(int userId)
        {
            foreach (var team in Teams)
            {
                var member = team.GetMemberByUserId(userId);
                if (member != null)
                    return member;
            }

            return null;
        }

        /// <summary>
        /// Visits members team by team, then group by group. A false from the callback stops the
        /// walk and returns false; true means every member was visited, which includes the case
        /// where there are none.
        /// </summary>
        public bool Foreach(Func<FightMatchMember, bool> callback)
        {
            foreach (var team in Teams)
                foreach (var group in team.Groups)
                    foreach (var member in group.Members)
                    {
                        if (!callback(member))
                            return false;
                    }

            return true;
        }

        /// <summary>
        /// Uses List.Remove, so the group's Equals decides the match, and only the first occurrence
        /// in the first team that holds it is removed.
        /// </summary>
        public bool RemoveGroup(FightMatchGroup group)
        {
            foreach (var team in Teams)
            {
                if (team.Groups.Remove(group))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Empty teams are kept; only their empty groups go.
        /// </summary>
        public void RemoveEmptyGroups()
        {
            foreach (var team in Teams)
            {
                team.Groups.RemoveAll(group => group.Members.Count == 0);
            }
        }

        /// <summary>
        /// Integer mean that truncates: scores 10, 11, 12 and 12 give 45 / 4 = 11. With no members
        /// the result is 0 rather than a division by zero.
        /// </summary>
        public void EvaluateScoreLevel()
        {
            var totalScoreLevel = 0;
            var count = 0;
            foreach (var team in Teams)
                foreach (var group in team.Groups)
                    foreach (var member in group.Members)
                    {
                        totalScoreLevel += member.ScoreLevel;
                        ++count;
                    }

            ScoreLevel = count > 0 ? totalScoreLevel / count : 0;
        }

        /// <summary>
        /// Same averaging and empty rule as EvaluateScoreLevel, applied to Division.
        /// </summary>
        public void EvaluateDivision()
        {
            var totalDivision = 0;
            var count = 0;
            foreach (var team in Teams)
                foreach (var group in team.Groups)
                    foreach (var member in group.Members)
                    {
                        totalDivision += member.Division;
                        ++count;
                    }

            Division = count > 0 ? totalDivision / count : 0;
        }

        /// <summary>
        /// Same averaging and empty rule as EvaluateScoreLevel, applied to DivisionLevel.
        /// </summary>
        public void EvaluateDivisionLevel()
        {
            var totalDivisionLevel = 0;
            var count = 0;
            foreach (var team in Teams)
                foreach (var group in team.Groups)
                    foreach (var member in group.Members)
                    {
                        totalDivisionLevel += member.DivisionLevel;
                        ++count;
                    }

            DivisionLevel = count > 0 ? totalDivisionLevel / count : 0;
        }
    }
}
