/*
 * Asks to remove one room member by user id. The request names no room, and the reply holds only
 * an ErrorCode.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.KickoutRoomMemberReqMsg)]
    [MessagePackObject]
    public struct KickoutRoomMemberReqMsg
    {
        [Key(0)]
        public int KickedoutUserId;
    }

    [NetMessage((ushort)NetMessageType.KickoutRoomMemberRspMsg)]
    [MessagePackObject]
    public struct KickoutRoomMemberRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
