/*
 * Asks to move the sender to the room seat given by Union and Index, the same seat pair that
 * invite and join use. The reply holds only an ErrorCode.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.MoveToRoomMemberReqMsg)]
    [MessagePackObject]
    public struct MoveToRoomMemberReqMsg
    {
        [Key(0)]
        public int Union;

        [Key(1)]
        public int Index;
    }

    [NetMessage((ushort)NetMessageType.MoveToRoomMemberRspMsg)]
    [MessagePackObject]
    public struct MoveToRoomMemberRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
