/*
 * Pushes a friend's intimacy as a plain int value, keyed by FriendId.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyFriendIntimacyChangedMsg)]
    [MessagePackObject]
    public struct NotifyFriendIntimacyChangedMsg
    {
        [Key(0)]
        public int FriendId;

        [Key(1)]
        public int Intimacy;
    }
}
