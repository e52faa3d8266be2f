/*
 * Role creation exchange: the request carries only a nickname, and the response returns an
 * ErrorCode with a Player object.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.CreateRoleReqMsg)]
    [MessagePackObject]
    public struct CreateRoleReqMsg
    {
        [Key(0)]
        public string NickName;
    }

    [NetMessage((ushort)NetMessageType.CreateRoleRspMsg)]
    [MessagePackObject]
    public struct CreateRoleRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public Player Player;
    }
}
