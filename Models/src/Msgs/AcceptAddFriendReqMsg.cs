/*
 * Request message 1123, asking to accept adding the friend whose id is FriendId.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1123)]
    [MessagePackObject]
    public struct AcceptAddFriendReqMsg
    {
        [Key(0)]
        public int FriendId;
    }
}
