/*
 * Represents one seat in a team. Team is not serialized and is restored by Room.Init, Index places
 * the seat within the team, and UserId, Info, the owner flag and State describe who occupies it.
 */
using MessagePack;
using Newtonsoft.Json;
using System;

namespace Models
{
    [MessagePackObject]
    public class RoomMember
    {
        // 所属队伍
        [JsonIgnore, IgnoreMember]
        public RoomTeam Team { get; set; }

        // 成员索引
        [Key(0)]
        public int Index { get; set; }

        // 成员的用户ID
        [Key(1)]
        public int UserId { get; set; }

        // 成员的玩家信息
        [Key(2)]
        public PlayerInfo Info { get; set; }

        // 是否房主
        [Key(3)]
        public bool IsOwner { get; set; }

        // 房间成员状态
        [Key(4)]
        public RoomMemberState State { get; set; }

        public RoomMember()
        {

        }

        public RoomMember(RoomTeam team, int index)
        {
            Team = team;
            Index = index;
        }

        // 清空
        public void Clear()
        {
            // Only occupancy fields are reset; Team and Index stay, so the seat remains in place
            // and shows as an Empty slot.
            UserId = 0;
            Info = null;
            IsOwner = false;
            State = RoomMemberState.Empty;
        }

        // 从其它的成员对象复制
        public void CopyFrom(RoomMember member)
        {
            // Copies occupancy but not Team or Index, so the target seat keeps its own position.
            UserId = member.UserId;
            Info = member.Info;
            IsOwner = member.IsOwner;
            State = member.State;
        }
    }
}
