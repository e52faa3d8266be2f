/*
 * Requests and responses for friend actions: removing a friend, rejecting a friend request,
 * searching, tracking, and rejecting or removing a friend relation. Each response echoes the
 * FriendId it acted on, so a reply can be matched to its request. The two relation responses also
 * return a FriendRelationState. Every response starts with an int ErrorCode at key 0.
 */
using System.Collections.Generic;
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.RemoveFriendReqMsg)]
    [MessagePackObject]
    public struct RemoveFriendReqMsg
    {
        [Key(0)]
        public int FriendId;
    }

    [NetMessage((ushort)NetMessageType.RemoveFriendRspMsg)]
    [MessagePackObject]
    public struct RemoveFriendRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int FriendId;
    }

    /// <summary>
    /// A quiet rejection is not announced to the asking player.
    /// </summary>
    [NetMessage((ushort)NetMessageType.RejectAddFriendReqMsg)]
    [MessagePackObject]
    public struct RejectAddFriendReqMsg
    {
        [Key(0)]
        public int FriendId;

        [Key(1)]
        public bool IsQuiet;
    }

    [NetMessage((ushort)NetMessageType.RejectAddFriendRspMsg)]
    [MessagePackObject]
    public struct RejectAddFriendRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int FriendId;

        /// <summary>
        /// IsQuiet is echoed back in the response as well, next to FriendId.
        /// </summary>
        [Key(2)]
        public bool IsQuiet;
    }

    /// <summary>
    /// Condition is the text typed in the search box (a user id or a nick name).
    /// </summary>
    [NetMessage((ushort)NetMessageType.SearchFriendsReqMsg)]
    [MessagePackObject]
    public struct SearchFriendsReqMsg
    {
        [Key(0)]
        public string Condition;
    }

    [NetMessage((ushort)NetMessageType.SearchFriendsRspMsg)]
    [MessagePackObject]
    public struct SearchFriendsRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        /// <summary>
        /// This is a reference-type field, so after deserialization it can be null as well as
        /// empty; check both before iterating.
        /// </summary>
        [Key(1)]
        public List<FriendSearchResult> Results;
    }

    [NetMessage((ushort)NetMessageType.TrackFriendReqMsg)]
    [MessagePackObject]
    public struct TrackFriendReqMsg
    {
        /// <summary>
        /// The track request names the friend only by id.
        /// </summary>
        [Key(0)]
        public int FriendId;
    }

    [NetMessage((ushort)NetMessageType.TrackFriendRspMsg)]
    [MessagePackObject]
    public struct TrackFriendRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int FriendId;
    }

    /// <summary>
    /// The reject-relation and remove-relation messages share one shape for request and response;
    /// only their message ids tell them apart.
    /// </summary>
    [NetMessage((ushort)NetMessageType.RejectFriendRelationReqMsg)]
    [MessagePackObject]
    public struct RejectFriendRelationReqMsg
    {
        [Key(0)]
        public int FriendId;
    }

    [NetMessage((ushort)NetMessageType.RejectFriendRelationRspMsg)]
    [MessagePackObject]
    public struct RejectFriendRelationRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int FriendId;

        [Key(2)]
        public FriendRelationState RelationState;
    }

    [NetMessage((ushort)NetMessageType.RemoveFriendRelationReqMsg)]
    [MessagePackObject]
    public struct RemoveFriendRelationReqMsg
    {
        [Key(0)]
        public int FriendId;
    }

    [NetMessage((ushort)NetMessageType.RemoveFriendRelationRspMsg)]
    [MessagePackObject]
    public struct RemoveFriendRelationRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int FriendId;

        [Key(2)]
        public FriendRelationState RelationState;
    }
}
