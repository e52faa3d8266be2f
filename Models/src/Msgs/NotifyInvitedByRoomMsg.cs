/*
 * Notice of a room invitation, with all of its details wrapped in one RoomInviteInfo.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyInvitedByRoomMsg)]
    [MessagePackObject]
    public struct NotifyInvitedByRoomMsg
    {
        [Key(0)]
        public RoomInviteInfo Info;
    }
}
