/*
 * Notice of a seat move from one pair of team and member indices to another. It names the seats
 * only, not the user.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyMoveToRoomMemberMsg)]
    [MessagePackObject]
    public struct NotifyMoveToRoomMemberMsg
    {
        [Key(0)]
        public int FromTeamIndex;

        [Key(1)]
        public int FromMemberIndex;

        [Key(2)]
        public int ToTeamIndex;

        [Key(3)]
        public int ToMemberIndex;
    }
}
