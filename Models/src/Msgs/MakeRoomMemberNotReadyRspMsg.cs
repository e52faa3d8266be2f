/*
 * Reply to marking a room member not ready, carrying only an ErrorCode.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.MakeRoomMemberNotReadyRspMsg)]
    [MessagePackObject]
    public struct MakeRoomMemberNotReadyRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
