/*
 * One side of a match round, made of groups whose members form the team; its member count and
 * lookup walk the groups on every call.
 */
using System.Collections.Generic;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    [MessagePackObject]
    public class FightMatchTeam
    {
        [Key(0)]
        public List<FightMatchGroup> Groups { get; set; }

        [JsonIgnore]
        [IgnoreMember]
        public int TotalMemberCount
        {
            get
            {
                var count = 0;
                foreach (var group in Groups)
                {
                    count += group.Members.Count;
                }

                return count;
            }
        }

        public FightMatchTeam()
        {
            Groups = new List<FightMatchGroup>();
        }

        /// <summary>
        /// Returns the first member found in group order, or null when no group has the user.
        /// </summary>
        public FightMatchMember GetMemberByUserId(int userId)
        {
            foreach (var group in Groups)
            {
                var member = group.GetMemberByUserId(userId);
                if (member != null)
                    return member;
            }

            return null;
        }
    }
}
