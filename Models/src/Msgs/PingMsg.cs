/*
 * Ping request and response each carry a single long Timestamp and no other fields.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.PingReqMsg)]
    [MessagePackObject]
    public struct PingReqMsg
    {
        [Key(0)]
        public long Timestamp;
    }

    [NetMessage((ushort)NetMessageType.PingRspMsg)]
    [MessagePackObject]
    public struct PingRspMsg
    {
        [Key(0)]
        public long Timestamp;
    }
}
