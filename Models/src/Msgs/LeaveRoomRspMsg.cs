/*
 * Reply to leaving a room, holding only an ErrorCode.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.LeaveRoomRspMsg)]
    [MessagePackObject]
    public struct LeaveRoomRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
