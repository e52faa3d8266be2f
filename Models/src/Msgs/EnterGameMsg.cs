/*
 * Enter-game exchange keyed by a server name string; the response pairs an ErrorCode with a Player
 * object.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.EnterGameReqMsg)]
    [MessagePackObject]
    public struct EnterGameReqMsg
    {
        [Key(0)]
        public string ServerName;
    }

    [NetMessage((ushort)NetMessageType.EnterGameRspMsg)]
    [MessagePackObject]
    public struct EnterGameRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public Player Player;
    }
}
