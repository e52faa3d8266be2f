/*
 * Holds a set of fight match members; only the member list is serialized, while the robot flag,
 * score level, division figures and device type stay local and hidden from JSON and MessagePack.
 * The averaged fields are cached values that the Evaluate methods recompute from Members, so they
 * must be called again after the list changes.
 */
using System.Collections.Generic;
using BaseTypes;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
	/// <summary>
    /// FightMatchGroup组队配对
    /// </summary>
    [MessagePackObject]
    public class FightMatchGroup
    {
        [Key(0)]
        public List<FightMatchMember> Members { get; set; }

        /// <summary>
        /// 是否是机器人
        /// </summary>
        [JsonIgnore, IgnoreMember]
        public bool IsRobot { get; set; }

        /// <summary>
        /// 积分等级
        /// </summary>
        [JsonIgnore, IgnoreMember]
        public int ScoreLevel { get; set; }

        /// <summary>
        /// 段位
        /// </summary>
        [JsonIgnore, IgnoreMember]
        public int Division { get; set; }

        /// <summary>
        /// 段位等级
        /// </summary>
        [JsonIgnore, IgnoreMember]
        public int DivisionLevel { get; set; }

        [JsonIgnore, IgnoreMember]
        public ClientDeviceType DeviceType { get; set; }

        public FightMatchGroup()
        {
            // Starts with an empty list so lookups and averages work on a new group.
            Members = new List<FightMatchMember>();
        }

        public FightMatchMember GetMemberByUserId(int userId)
        {
            // Returns the first member with that id, or the element type's default when none
            // matches.
            return Members.Find((member) => member.UserId == userId);
        }

        /// <summary>
        /// Stops at the first callback returning false and reports false; an empty list or all true
        /// results give true.
        /// </summary>
        public bool Foreach(System.Func<FightMatchMember, bool> callback)
        {
            foreach (FightMatchMember member in Members)
            {
                if (!callback(member))
                {
                    return false;
                }
            }
            return true;
        }

        public void EvaluateScoreLevel()
        {
            int sum = 0;
            foreach (var member in Members)
            {
                sum += member.ScoreLevel;
            }
            // Integer division truncates toward zero: levels 3 and 4 give 7 / 2 = 3, and no
            // members gives 0 instead of dividing by zero.
            ScoreLevel = Members.Count > 0 ? sum / Members.Count : 0;
        }

        public void EvaluateDivision()
        {
            int sum = 0;
            foreach (var member in Members)
            {
                sum += member.Division;
            }
            Division = Members.Count > 0 ? sum / Members.Count : 0;
        }

        public void EvaluateDivisionLevel()
        {
            int sum = 0;
            foreach (var member in Members)
            {
                sum += member.DivisionLevel;
            }
            DivisionLevel = Members.Count > 0 ? sum / Members.Count : 0;
        }
    }
}
