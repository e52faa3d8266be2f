/*
 * Response message 1115, carrying only an error code for the diamond purchase.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1115)]
    [MessagePackObject]
    public struct BuyGoodsByDiamondRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
