/*
 * Request message 1114, asking to buy the goods named DefineName and pay with diamonds.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1114)]
    [MessagePackObject]
    public struct BuyGoodsByDiamondReqMsg
    {
        [Key(0)]
        public string DefineName;
    }
}
