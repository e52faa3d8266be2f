/*
 * Request message 1173, asking to block the player whose id is BlockId.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1173)]
    [MessagePackObject]
    public struct AddBlockReqMsg
    {
        [Key(0)]
        public int BlockId;
    }
}
