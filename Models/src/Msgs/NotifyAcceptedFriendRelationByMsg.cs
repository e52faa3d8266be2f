/*
 * Notice that a friend accepted a relation, giving the friend id, the FriendRelation kind and the
 * FriendRelationState that results.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyAcceptedFriendRelationByMsg)]
    [MessagePackObject]
    public struct NotifyAcceptedFriendRelationByMsg
    {
        [Key(0)]
        public int FriendId;

        [Key(1)]
        public FriendRelation Relation;

        [Key(2)]
        public FriendRelationState RelationState;
    }
}
