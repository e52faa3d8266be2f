/*
 * Notice that FriendId rejected a friend request, with an IsQuiet flag and an ErrorCode alongside.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyAddFriendRejectedByMsg)]
    [MessagePackObject]
    public struct NotifyAddFriendRejectedByMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int FriendId;

        [Key(2)]
        public bool IsQuiet;
    }
}
