using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Declines the invitation of UserId into RoomId.
    /// </summary>
    [NetMessage((ushort)NetMessageType.RejectInviteRoomReqMsg)]
    [MessagePackObject]
    public struct RejectInviteRoomReqMsg
    {
        [Key(0)]
        public int UserId;

        [Key(1)]
        public long RoomId;
    }

    [NetMessage((ushort)NetMessageType.RejectInviteRoomRspMsg)]
    [MessagePackObject]
    public struct RejectInviteRoomRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }

    [NetMessage((ushort)NetMessageType.LeaveRoomReqMsg)]
    [MessagePackObject]
    public struct LeaveRoomReqMsg
    {
    }

    /// <summary>
    /// Asks for the room the player is still in, e.g. after a reconnect.
    /// </summary>
    [NetMessage((ushort)NetMessageType.RestoreRoomReqMsg)]
    [MessagePackObject]
    public struct RestoreRoomReqMsg
    {
    }

    [NetMessage((ushort)NetMessageType.RestoreRoomRspMsg)]
    [MessagePackObject]
    public struct RestoreRoomRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public Room Room;
    }

    [NetMessage((ushort)NetMessageType.MakeRoomMemberReadyReqMsg)]
    [MessagePackObject]
    public struct MakeRoomMemberReadyReqMsg
    {
    }

    [NetMessage((ushort)NetMessageType.MakeRoomMemberNotReadyReqMsg)]
    [MessagePackObject]
    public struct MakeRoomMemberNotReadyReqMsg
    {
    }

    /// <summary>
    /// Sets the room up again after a fight; members get NotifyRebuildRoomMsg.
    /// </summary>
    [NetMessage((ushort)NetMessageType.RebuildRoomReqMsg)]
    [MessagePackObject]
    public struct RebuildRoomReqMsg
    {
    }

    [NetMessage((ushort)NetMessageType.RebuildRoomRspMsg)]
    [MessagePackObject]
    public struct RebuildRoomRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }

    /// <summary>
    /// The owner starts the fight of the room; members get NotifyStartFightMsg.
    /// </summary>
    [NetMessage((ushort)NetMessageType.StartRoomFightReqMsg)]
    [MessagePackObject]
    public struct StartRoomFightReqMsg
    {
    }

    [NetMessage((ushort)NetMessageType.StartRoomFightRspMsg)]
    [MessagePackObject]
    public struct StartRoomFightRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
