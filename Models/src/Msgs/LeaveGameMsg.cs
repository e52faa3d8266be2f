/*
 * Leave-game exchange that names the server to leave by string. The response carries just an
 * ErrorCode.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.LeaveGameReqMsg)]
    [MessagePackObject]
    public struct LeaveGameReqMsg
    {
        [Key(0)]
        public string ServerName;
    }

    [NetMessage((ushort)NetMessageType.LeaveGameRspMsg)]
    [MessagePackObject]
    public struct LeaveGameRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
