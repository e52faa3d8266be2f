/*
 * Carries a room invitation over MessagePack: the sender's id and nickname, the room and map, and
 * the target seat as a team Union and member Index, which Room.GetTeamByUnion and
 * RoomTeam.GetMember can resolve.
 */
using MessagePack;
using System;

namespace Models
{
    [MessagePackObject]
    public class RoomInviteInfo
    {
        // 发送者的用户ID
        [Key(0)]
        public int UserId { get; set; }

        // 发送者的昵称
        [Key(1)]
        public string NickName { get; set; }

        // 房间的ID
        [Key(2)]
        public long RoomId { get; set; }

        // 地图名称
        [Key(3)]
        public string MapName { get; set; }

        // 队伍标记
        [Key(4)]
        public int Union { get; set; }

        // 位置
        [Key(5)]
        public int Index { get; set; }
    }
}
