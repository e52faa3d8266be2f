/*
 * Notice that FriendId rejected a relation. It gives the FriendRelationState that results but not
 * the FriendRelation kind.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyRejectedFriendRelationByMsg)]
    [MessagePackObject]
    public struct NotifyRejectedFriendRelationByMsg
    {
        [Key(0)]
        public int FriendId;

        [Key(1)]
        public FriendRelationState RelationState;
    }
}
