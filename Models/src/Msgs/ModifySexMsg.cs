/*
 * Sets the player's sex as a Sex enum value. The reply carries only an ErrorCode.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.ModifySexReqMsg)]
    [MessagePackObject]
    public struct ModifySexReqMsg
    {
        [Key(0)]
        public Sex Sex;
    }

    [NetMessage((ushort)NetMessageType.ModifySexRspMsg)]
    [MessagePackObject]
    public struct ModifySexRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
