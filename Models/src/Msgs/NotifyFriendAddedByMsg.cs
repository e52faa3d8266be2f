/*
 * Notice carrying a Friend record with an ErrorCode when a friend is added.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyFriendAddedByMsg)]
    [MessagePackObject]
    public struct NotifyFriendAddedByMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public Friend Friend;
    }
}
