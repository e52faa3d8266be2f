/*
 * Sends the whole friend list at once; it is null after decoding if the sender left it unset.
 */
using MessagePack;
using Network;
using System.Collections.Generic;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyInitFriendsMsg)]
    [MessagePackObject]
    public struct NotifyInitFriendsMsg
    {
        [Key(0)]
        public List<Friend> Friends;
    }
}
