/*
 * Sets the remark text for one friend. The reply echoes FriendId and Remark with the ErrorCode, so
 * it can be matched without keeping the request.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.ModifyFriendRemarkReqMsg)]
    [MessagePackObject]
    public struct ModifyFriendRemarkReqMsg
    {
        [Key(0)]
        public int FriendId;

        [Key(1)]
        public string Remark;
    }

    [NetMessage((ushort)NetMessageType.ModifyFriendRemarkRspMsg)]
    [MessagePackObject]
    public struct ModifyFriendRemarkRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int FriendId;

        [Key(2)]
        public string Remark;
    }
}
