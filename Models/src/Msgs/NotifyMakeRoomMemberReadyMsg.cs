/*
 * Notice naming the user id whose room member state became ready.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyMakeRoomMemberReadyMsg)]
    [MessagePackObject]
    public struct NotifyMakeRoomMemberReadyMsg
    {
        [Key(0)]
        public int UserId;
    }
}
