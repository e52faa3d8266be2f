/*
 * Invites a user to the room seat given by Union and Index. The response reports only an ErrorCode
 * and does not echo the seat.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.InviteRoomReqMsg)]
    [MessagePackObject]
    public struct InviteRoomReqMsg
    {
        [Key(0)]
        public int InvitedUserId;

        [Key(1)]
        public int Union;

        [Key(2)]
        public int Index;
    }

    [NetMessage((ushort)NetMessageType.InviteRoomRspMsg)]
    [MessagePackObject]
    public struct InviteRoomRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
