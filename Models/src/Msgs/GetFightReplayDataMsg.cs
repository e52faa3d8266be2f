/*
 * Requests replay data for one fight id. The response echoes FightId and returns the replay as a
 * byte array whose layout this struct does not define.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.GetFightReplayDataReqMsg)]
    [MessagePackObject]
    public struct GetFightReplayDataReqMsg
    {
        [Key(0)]
        public long FightId;
    }

    [NetMessage((ushort)NetMessageType.GetFightReplayDataRspMsg)]
    [MessagePackObject]
    public struct GetFightReplayDataRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public long FightId;

        [Key(2)]
        public byte[] Data;
    }
}
