/*
 * Request and response for removing a block by id; the response echoes BlockId next to ErrorCode,
 * so the reply can be matched.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.RemoveBlockReqMsg)]
    [MessagePackObject]
    public struct RemoveBlockReqMsg
    {
        [Key(0)]
        public int BlockId;
    }

    [NetMessage((ushort)NetMessageType.RemoveBlockRspMsg)]
    [MessagePackObject]
    public struct RemoveBlockRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int BlockId;
    }
}
