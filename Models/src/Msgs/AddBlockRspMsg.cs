/*
 * Response message 1174, carrying an error code and the resulting Block entry.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1174)]
    [MessagePackObject]
    public struct AddBlockRspMsg
    {
        [Key(0)]
        public int ErrorCode;
        [Key(1)]
        public Block Block;
    }
}
