/*
 * Pushes a fresh PlayerInfo for one friend, identified by FriendId.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyFriendInfoChangedMsg)]
    [MessagePackObject]
    public struct NotifyFriendInfoChangedMsg
    {
        [Key(0)]
        public int FriendId;

        [Key(1)]
        public PlayerInfo Info;
    }
}
