/*
 * Notice carrying only the FriendId of a removed friendship.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyFriendRemovedByMsg)]
    [MessagePackObject]
    public struct NotifyFriendRemovedByMsg
    {
        [Key(0)]
        public int FriendId;
    }
}
