/*
 * Pushes a fresh PlayerInfo for one room member, identified by UserId.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyRoomMemberInfoChangedMsg)]
    [MessagePackObject]
    public struct NotifyRoomMemberInfoChangedMsg
    {
        [Key(0)]
        public int UserId;

        [Key(1)]
        public PlayerInfo Info;
    }
}
