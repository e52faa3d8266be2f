/*
 * Notice carrying a whole Room object, so the receiver can rebuild room state.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyRebuildRoomMsg)]
    [MessagePackObject]
    public struct NotifyRebuildRoomMsg
    {
        [Key(0)]
        public Room Room;
    }
}
