/*
 * Looks up one player by user id. The response returns an ErrorCode and a PlayerInfo, not the
 * Player type returned by role creation and game entry.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.GetPlayerInfoReqMsg)]
    [MessagePackObject]
    public struct GetPlayerInfoReqMsg
    {
        [Key(0)]
        public int UserId;
    }

    [NetMessage((ushort)NetMessageType.GetPlayerInfoRspMsg)]
    [MessagePackObject]
    public struct GetPlayerInfoRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public PlayerInfo PlayerInfo;
    }
}
