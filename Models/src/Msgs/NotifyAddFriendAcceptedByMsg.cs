/*
 * Notice that FriendId accepted a friend request, with an ErrorCode field alongside.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyAddFriendAcceptedByMsg)]
    [MessagePackObject]
    public struct NotifyAddFriendAcceptedByMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int FriendId;
    }
}
