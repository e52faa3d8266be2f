/*
 * Describes goods for sale, tied by its Define attribute to GoodsDefines.json: icon, coin price,
 * diamond price and amount.
 */
using Common;

namespace Models
{
    [Define("GoodsDefines.json")]
    public class GoodsDefine : Define
    {
        public string Icon { get; set; }

        public int CoinPrice { get; set; }

        public int DiamondPrice { get; set; }

        public int Amount { get; set; }
    }
}
