/*
 * Models one team in a room as a fixed array of member slots tagged with an index and a union
 * number. The constructor builds the slots with back-references to the team, while Room is not
 * serialized and is restored by Room.Init. The state checks scan every slot, so a team with no
 * slots counts as empty, full and ready at once.
 */
using MessagePack;
using Newtonsoft.Json;
using System;

namespace Models
{
    [MessagePackObject]
    public class RoomTeam
    {
        // 所属房间
        [JsonIgnore, IgnoreMember]
        public Room Room { get; set; }

        // 队伍索引
        [Key(0)]
        public int Index { get; set; }

        // 队伍标记
        [Key(1)]
        public int Union { get; set; }

        // 成员数组
        [Key(2)]
        public RoomMember[] Members { get; set; }

        // 队伍是否空闲
        [JsonIgnore, IgnoreMember]
        public bool IsEmpty
        {
            get
            {
                foreach (var member in Members)
                {
                    if (member.State != RoomMemberState.Empty)
                        return false;
                }
                return true;
            }
        }

        // 队伍是否全满
        [JsonIgnore, IgnoreMember]
        public bool IsFull
        {
            get
            {
                foreach (var member in Members)
                {
                    if (member.State == RoomMemberState.Empty)
                        return false;
                }
                return true;
            }
        }

        // 队伍是否所有人已经准备
        [JsonIgnore, IgnoreMember]
        public bool IsReady
        {
            get
            {
                // 非空闲、非已准备，都返回false
                foreach (var member in Members)
                {
                    // A team of three with one Ready member and two Empty slots is therefore
                    // ready.
                    if (member.State != RoomMemberState.Empty && member.State != RoomMemberState.Ready)
                        return false;
                }
                return true;
            }
        }

        public RoomTeam()
        {

        }

        public RoomTeam(Room room, int index, int union, int memberCount)
        {
            Room = room;
            Index = index;
            Union = union;
            // Each slot gets its own index and a link back to this team.
            Members = new RoomMember[memberCount];
            for (int i = 0; i < Members.Length; ++i)
            {
                Members[i] = new RoomMember(this, i);
            }
        }

        public RoomMember GetMember(int index)
        {
            // Out-of-range indexes return null instead of throwing.
            if (index >= 0 && index < Members.Length)
                return Members[index];
            return null;
        }

        public RoomMember GetMemberByUserId(int userId)
        {
            // Returns the first matching slot or null; since Clear sets UserId to 0, searching for
            // 0 can hit an empty slot.
            return Array.Find(Members, (member) => { return member.UserId == userId; });
        }

        public RoomMember GetMemberByState(RoomMemberState state)
        {
            // Room.GetJoinableMember passes Empty here to find a free seat; the first matching
            // slot in index order wins.
            return Array.Find(Members, (member) => { return member.State == state; });
        }

        public RoomMember GetFirstJoinedMember()
        {
            // Any state other than Empty counts as joined.
            return Array.Find(Members, (member) => { return member.State != RoomMemberState.Empty; });
        }
    }
}
