/*
 * Request message 1138, asking to accept a friend relation with the player FriendId.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1138)]
    [MessagePackObject]
    public struct AcceptFriendRelationReqMsg
    {
        [Key(0)]
        public int FriendId;
    }
}
