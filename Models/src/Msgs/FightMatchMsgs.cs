using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Starts matching for the current room.
    /// </summary>
    [NetMessage((ushort)NetMessageType.StartFightMatchReqMsg)]
    [MessagePackObject]
    public struct StartFightMatchReqMsg
    {
    }

    [NetMessage((ushort)NetMessageType.StartFightMatchRspMsg)]
    [MessagePackObject]
    public struct StartFightMatchRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }

    /// <summary>
    /// Starts matching alone on the named map.
    /// </summary>
    [NetMessage((ushort)NetMessageType.StartFightQuickMatchReqMsg)]
    [MessagePackObject]
    public struct StartFightQuickMatchReqMsg
    {
        [Key(0)]
        public string MapName;
    }

    [NetMessage((ushort)NetMessageType.StartFightQuickMatchRspMsg)]
    [MessagePackObject]
    public struct StartFightQuickMatchRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }

    [NetMessage((ushort)NetMessageType.StopFightMatchReqMsg)]
    [MessagePackObject]
    public struct StopFightMatchReqMsg
    {
    }

    [NetMessage((ushort)NetMessageType.StopFightMatchRspMsg)]
    [MessagePackObject]
    public struct StopFightMatchRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }

    /// <summary>
    /// Matching has started; Round is what the matching view shows.
    /// </summary>
    [NetMessage((ushort)NetMessageType.NotifyStartFightMatchMsg)]
    [MessagePackObject]
    public struct NotifyStartFightMatchMsg
    {
        [Key(0)]
        public FightMatchRound Round;
    }

    [NetMessage((ushort)NetMessageType.NotifyStopFightMatchMsg)]
    [MessagePackObject]
    public struct NotifyStopFightMatchMsg
    {
    }

    /// <summary>
    /// The round is full; NotifyStartFightMsg follows.
    /// </summary>
    [NetMessage((ushort)NetMessageType.NotifyFightMatchSuccessMsg)]
    [MessagePackObject]
    public struct NotifyFightMatchSuccessMsg
    {
    }
}
