/*
 * Requests a FriendRelation toward a friend id. The response echoes FriendId and Relation and adds
 * a FriendRelationState, which the request does not carry.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.MakeFriendRelationReqMsg)]
    [MessagePackObject]
    public struct MakeFriendRelationReqMsg
    {
        [Key(0)]
        public int FriendId;

        [Key(1)]
        public FriendRelation Relation;
    }

    [NetMessage((ushort)NetMessageType.MakeFriendRelationRspMsg)]
    [MessagePackObject]
    public struct MakeFriendRelationRspMsg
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
