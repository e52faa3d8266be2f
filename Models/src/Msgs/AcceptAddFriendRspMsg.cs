/*
 * Response message 1124, carrying an error code and the friend id that was accepted.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1124)]
    [MessagePackObject]
    public struct AcceptAddFriendRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int FriendId;
    }
}
