/*
 * Notice that FriendId removed a relation. It gives the FriendRelationState that results but not
 * the FriendRelation kind.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyRemovedFriendRelationByMsg)]
    [MessagePackObject]
    public struct NotifyRemovedFriendRelationByMsg
    {
        [Key(0)]
        public int FriendId;

        [Key(1)]
        public FriendRelationState RelationState;
    }
}
