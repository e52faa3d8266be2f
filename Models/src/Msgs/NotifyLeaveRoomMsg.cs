/*
 * Notice that a user left a room, or was removed when Kickedout is set, along with the
 * OwnerUserId.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyLeaveRoomMsg)]
    [MessagePackObject]
    public struct NotifyLeaveRoomMsg
    {
        [Key(0)]
        public int UserId;

        [Key(1)]
        public int OwnerUserId;

        [Key(2)]
        public bool Kickedout;
    }
}
