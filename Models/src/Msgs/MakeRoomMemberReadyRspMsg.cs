/*
 * Reply to marking a room member ready, carrying only an ErrorCode.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.MakeRoomMemberReadyRspMsg)]
    [MessagePackObject]
    public struct MakeRoomMemberReadyRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
