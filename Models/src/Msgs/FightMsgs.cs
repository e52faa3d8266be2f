using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Starts a fight on the named map.
    /// </summary>
    [NetMessage((ushort)NetMessageType.StartFightReqMsg)]
    [MessagePackObject]
    public struct StartFightReqMsg
    {
        [Key(0)]
        public string MapName;
    }

    [NetMessage((ushort)NetMessageType.StartFightRspMsg)]
    [MessagePackObject]
    public struct StartFightRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public string MapName;
    }

    /// <summary>
    /// Returns to a fight that is still running, e.g. after a reconnect.
    /// </summary>
    [NetMessage((ushort)NetMessageType.ReturnFightReqMsg)]
    [MessagePackObject]
    public struct ReturnFightReqMsg
    {
    }

    [NetMessage((ushort)NetMessageType.ReturnFightRspMsg)]
    [MessagePackObject]
    public struct ReturnFightRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }

    [NetMessage((ushort)NetMessageType.QuitFightReqMsg)]
    [MessagePackObject]
    public struct QuitFightReqMsg
    {
    }

    [NetMessage((ushort)NetMessageType.QuitFightRspMsg)]
    [MessagePackObject]
    public struct QuitFightRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public string MapName;
    }

    /// <summary>
    /// The client has loaded the fight; the server answers with RestoreSyncDataMsg.
    /// </summary>
    [NetMessage((ushort)NetMessageType.ReportReadyMsg)]
    [MessagePackObject]
    public struct ReportReadyMsg
    {
    }

    /// <summary>
    /// The board of Union has no linkable pair left.
    /// </summary>
    [NetMessage((ushort)NetMessageType.ReportStalemateReqMsg)]
    [MessagePackObject]
    public struct ReportStalemateReqMsg
    {
        [Key(0)]
        public int Union;
    }

    [NetMessage((ushort)NetMessageType.RestoreSyncDataMsg)]
    [MessagePackObject]
    public struct RestoreSyncDataMsg
    {
        [Key(0)]
        public FightSyncData Data;
    }
}
