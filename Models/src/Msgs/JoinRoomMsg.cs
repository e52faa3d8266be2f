/*
 * Joins a room by id and asks for the seat given by Union and Index. The reply returns the whole
 * Room with an ErrorCode.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.JoinRoomReqMsg)]
    [MessagePackObject]
    public struct JoinRoomReqMsg
    {
        [Key(0)]
        public long RoomId;

        [Key(1)]
        public int Union;

        [Key(2)]
        public int Index;
    }

    [NetMessage((ushort)NetMessageType.JoinRoomRspMsg)]
    [MessagePackObject]
    public struct JoinRoomRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public Room Room;
    }
}
