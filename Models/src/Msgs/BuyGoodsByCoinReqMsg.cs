/*
 * Request message 1112, asking to buy the goods named DefineName and pay with coins.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1112)]
    [MessagePackObject]
    public struct BuyGoodsByCoinReqMsg
    {
        [Key(0)]
        public string DefineName;
    }
}
