/*
 * Request message 1117, asking to add the player whose id is FriendId as a friend.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1117)]
    [MessagePackObject]
    public struct AddFriendReqMsg
    {
        [Key(0)]
        public int FriendId;
    }
}
