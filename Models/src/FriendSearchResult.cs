/*
 * Row shape for a friend search result with user id, nickname and head icon, serialized with
 * MessagePack and marked as SQL parameters.
 */
using Common;
using MessagePack;

namespace Models
{
    [MessagePackObject]
    public class FriendSearchResult
    {
        [SqlParameter]
        [Key(0)]
        public int UserId { get; set; }

        [SqlParameter]
        [Key(1)]
        public string NickName { get; set; }

        [SqlParameter]
        [Key(2)]
        public string HeadIcon { get; set; }
    }
}
