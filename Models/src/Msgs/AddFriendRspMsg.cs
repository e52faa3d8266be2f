/*
 * Response message 1118, carrying an error code and the resulting Friend entry.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1118)]
    [MessagePackObject]
    public struct AddFriendRspMsg
    {
        [Key(0)]
        public int ErrorCode;
        [Key(1)]
        public Friend Friend;
    }
}
