/*
 * Response message 1139, carrying an error code, the friend id, the relation kind and the state
 * that relation is now in.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1139)]
    [MessagePackObject]
    public struct AcceptFriendRelationRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int FriendId;

        [Key(2)]
        public FriendRelation Relation;

        [Key(3)]
        public FriendRelationState RelationState;
    }
}
