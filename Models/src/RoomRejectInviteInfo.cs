/*
 * MessagePack payload naming the user whose invitation to a room was rejected, by id, nickname and
 * room id.
 */
using MessagePack;

namespace Models
{
    [MessagePackObject]
    public class RoomRejectInviteInfo
    {
        // 被拒绝者的用户ID
        [Key(0)]
        public int UserId { get; set; }

        // 被拒绝者的昵称
        [Key(1)]
        public string NickName { get; set; }

        // 房间的ID
        [Key(2)]
        public long RoomId { get; set; }
    }
}
