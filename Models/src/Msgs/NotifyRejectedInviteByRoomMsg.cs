/*
 * Notice of a rejected room invitation, with all of its details wrapped in one
 * RoomRejectInviteInfo.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyRejectedInviteByRoomMsg)]
    [MessagePackObject]
    public struct NotifyRejectedInviteByRoomMsg
    {
        [Key(0)]
        public RoomRejectInviteInfo Info;
    }
}
