/*
 * Notice that a user took a room seat. TeamIndex and MemberIndex place the user, and the notice
 * also carries their PlayerInfo, an owner flag and a RoomMemberState.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyJoinRoomMsg)]
    [MessagePackObject]
    public struct NotifyJoinRoomMsg
    {
        [Key(0)]
        public int TeamIndex;

        [Key(1)]
        public int MemberIndex;

        [Key(2)]
        public int UserId;

        [Key(3)]
        public PlayerInfo Info;

        [Key(4)]
        public bool IsOwner;

        [Key(5)]
        public RoomMemberState State;
    }
}
