/*
 * Notice naming the user id whose room member state became not ready.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyMakeRoomMemberNotReadyMsg)]
    [MessagePackObject]
    public struct NotifyMakeRoomMemberNotReadyMsg
    {
        [Key(0)]
        public int UserId;
    }
}
