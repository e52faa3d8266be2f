/*
 * Holds a MessagePack- and JSON-serializable room made of an array of teams, each with a fixed
 * array of member slots, plus the names of the scheme and map it uses. Rebuild creates the teams
 * and slots together with their back-references. Those back-references are marked ignored for both
 * serializers, so Init must be called after deserializing to restore them. The aggregate
 * properties and lookups scan teams in array order and defer per-team checks to RoomTeam, so the
 * first match in team order wins.
 */
using Common;
using MessagePack;
using Newtonsoft.Json;
using System;

namespace Models
{
    [MessagePackObject]
    public class Room
    {
        // 队伍数量
        [Key(0)]
        public int TeamCount { get; set; }

        // 每个队伍的人数
        [Key(1)]
        public int MemberCountPerTeam { get; set; }

        // 房间ID
        [Key(2)]
        public long Id { get; set; }

        // 房间方案名称
        [Key(3)]
        public string SchemeName { get; set; }
        /// <summary>
        /// Resolved through RoomSchemeManager by SchemeName on every access, so it needs that
        /// manager started and gives null for an unknown name.
        /// </summary>
        [JsonIgnore, IgnoreMember]
        public RoomScheme Scheme { get => Singleton<RoomSchemeManager>.Instance.GetSchemeByName(SchemeName); }

        // 地图名称
        [Key(4)]
        public string MapName { get; set; }
        [JsonIgnore, IgnoreMember]
        public Map Map { get => Singleton<MapManager>.Instance.GetMapByName(MapName); }

        // 语音名字
        [Key(5)]
        public string VoiceName { get; set; }

        // 队伍数组
        [Key(6)]
        public RoomTeam[] Teams { get; set; }

        // 房间选项
        [Key(7)]
        public RoomOption Option { get; set; }

        // 房间总人数
        [JsonIgnore, IgnoreMember]
        public int MemberCount
        {
            // Derived from the configured counts, not from Teams or occupancy: 2 teams of 3 gives
            // 6 whether or not anyone has joined.
            get { return TeamCount * MemberCountPerTeam; }
        }

        // 是否房间为空
        [JsonIgnore, IgnoreMember]
        public bool IsEmpty
        {
            get
            {
                // With no teams this check, IsFull and IsReady all return true, since nothing can
                // fail the loop.
                foreach (var team in Teams)
                {
                    if (!team.IsEmpty)
                        return false;
                }
                return true;
            }
        }

        // 是否房间满员
        [JsonIgnore, IgnoreMember]
        public bool IsFull
        {
            get
            {
                foreach (var team in Teams)
                {
                    if (!team.IsFull)
                        return false;
                }
                return true;
            }
        }

        // 是否房间中的每个玩家都已准备
        [JsonIgnore, IgnoreMember]
        public bool IsReady
        {
            get
            {
                // A room where one member is ready and every other slot is empty counts as ready,
                // because RoomTeam.IsReady skips empty slots.
                foreach (var team in Teams)
                {
                    if (!team.IsReady)
                        return false;
                }
                return true;
            }
        }

        // 加入的人数
        [JsonIgnore, IgnoreMember]
        public int JoinedMemberCount
        {
            get
            {
                int count = 0;
                // The callback always returns true so Foreach visits every slot; two teams of
                // three with four occupied slots yields 4.
                Foreach((member) =>
                {
                    if (member.State != RoomMemberState.Empty)
                        ++count;
                    return true;
                });
                return count;
            }
        }

        // 房主
        [JsonIgnore, IgnoreMember]
        public RoomMember Owner
        {
            get
            {
                RoomMember owner = null;
                // Returning false stops Foreach at the first owner found; null is returned when no
                // slot is flagged as owner.
                Foreach((member) =>
                {
                    if (member.IsOwner)
                    {
                        owner = member;
                        return false;
                    }
                    return true;
                });
                return owner;
            }
        }

        public Room()
        {

        }

        public Room(int teamCount, int memberCountPerTeam)
        {
            Rebuild(teamCount, memberCountPerTeam);
        }

        public void Rebuild(int teamCount, int memberCountPerTeam)
        {
            TeamCount = teamCount;
            MemberCountPerTeam = memberCountPerTeam;
            // Replaces any existing teams and their members; unions are numbered from 1, so
            // Rebuild(2, 3) gives teams with indexes 0 and 1, unions 1 and 2, and three slots
            // each.
            Teams = new RoomTeam[teamCount];
            for (int i = 0; i < Teams.Length; ++i)
            {
                Teams[i] = new RoomTeam(this, i, i + 1, memberCountPerTeam);
            }
        }

        /// <summary>
        /// Restores the Room, Team and Index links that serialization skips; run it on a
        /// deserialized Room before using GetJoinableTeam or other code that reads member.Team or
        /// team.Room.
        /// </summary>
        public void Init()
        {
            for (int i = 0; i < Teams.Length; ++i)
            {
                var team = Teams[i];
                team.Room = this;
                team.Index = i;
                for (int j = 0; j < team.Members.Length; ++j)
                {
                    var member = team.Members[j];
                    member.Team = team;
                    member.Index = j;
                }
            }
        }

        public RoomTeam GetTeam(int index)
        {
            if (index >= 0 && index < Teams.Length)
                return Teams[index];
            return null;
        }

        public RoomTeam GetTeamByUnion(int union)
        {
            // Returns the first team with that union, or null when none matches.
            return Array.Find(Teams, (team) => { return team.Union == union; });
        }

        // 获取一个可加入的队伍
        public RoomTeam GetJoinableTeam()
        {
            // Relies on member.Team being set, which Rebuild or Init provides.
            var member = GetJoinableMember();
            if (member != null)
                return member.Team;
            return null;
        }

        // 获取一个可加入的成员
        public RoomMember GetJoinableMember()
        {
            // Picks the first Empty slot of the earliest team that has one, so teams fill in array
            // order.
            foreach (var team in Teams)
            {
                var member = team.GetMemberByState(RoomMemberState.Empty);
                if (member != null)
                    return member;
            }
            return null;
        }

        public RoomMember GetMemberByUserId(int userId)
        {
            foreach (var team in Teams)
            {
                var member = team.GetMemberByUserId(userId);
                if (member != null)
                    return member;
            }
            return null;
        }

        public RoomMember GetFirstJoinedMember()
        {
            foreach (var team in Teams)
            {
                var member = team.GetFirstJoinedMember();
                if (member != null)
                    return member;
            }
            return null;
        }

        /// <summary>
        /// Walks slots team by team in array order; returns false as soon as the callback returns
        /// false, and true once every slot was visited.
        /// </summary>
        public bool Foreach(Func<RoomMember, bool> callback)
        {
            foreach (var team in Teams)
            {
                foreach (var member in team.Members)
                {
                    if (!callback(member))
                        return false;
                }
            }
            return true;
        }
    }
}
