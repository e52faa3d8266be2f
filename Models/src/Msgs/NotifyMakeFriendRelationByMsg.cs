/*
 * Notice that FriendId made a relation, giving the FriendRelation kind and the FriendRelationState
 * that results.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyMakeFriendRelationByMsg)]
    [MessagePackObject]
    public struct NotifyMakeFriendRelationByMsg
    {
        [Key(0)]
        public int FriendId;

        [Key(1)]
        public FriendRelation Relation;

        [Key(2)]
        public FriendRelationState RelationState;
    }
}
