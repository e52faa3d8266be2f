/*
 * Response message 1113, carrying only an error code for the coin purchase.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1113)]
    [MessagePackObject]
    public struct BuyGoodsByCoinRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
