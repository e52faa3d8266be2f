// Stand-in for the game server: the shop (goods bought by coin or diamond from GoodsDefines.json, given as materials).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using Models;
using Models.Msgs;
using Newtonsoft.Json;

namespace GameServer
{
    public partial class World
    {
        private long _lastMaterialId;

        public long NewMaterialId() => ++_lastMaterialId;
    }

    public class ShopHandlers
    {
        private readonly Server _server;
        private readonly Dictionary<string, GoodsDefine> _goods;
        private World World => _server.World;

        public ShopHandlers(Server server, string configDir)
        {
            _server = server;
            string file = Path.Combine(configDir, "GoodsDefines.json");
            _goods = File.Exists(file) ? JsonConvert.DeserializeObject<List<GoodsDefine>>(File.ReadAllText(file)).ToDictionary(d => d.Name) : new Dictionary<string, GoodsDefine>();
            server.Agent.On<BuyGoodsByCoinReqMsg>((s, m) => s.Send(new BuyGoodsByCoinRspMsg { ErrorCode = Buy(s, m.DefineName, false) }));
            server.Agent.On<BuyGoodsByDiamondReqMsg>((s, m) => s.Send(new BuyGoodsByDiamondRspMsg { ErrorCode = Buy(s, m.DefineName, true) }));
        }

        /// <summary>Takes the goods' price in the asked currency, then gives Amount materials of the goods' name.</summary>
        private int Buy(Session s, string defineName, bool byDiamond)
        {
            var player = s.Player;
            if (player == null)
            {
                return EC.RoleNotExists;
            }
            if (defineName == null || !_goods.TryGetValue(defineName, out var define))
            {
                return EC.InvalidArg;
            }
            int price = byDiamond ? define.DiamondPrice : define.CoinPrice;
            // 没有这种货币的标价：不卖。
            if (price <= 0)
            {
                return EC.InvalidArg;
            }
            if (byDiamond)
            {
                if (player.Diamond < price)
                {
                    return EC.DiamondNotEnough;
                }
                player.Diamond -= price;
                ClientSync.Update(s, player, nameof(Player.Diamond), player.Diamond);
            }
            else
            {
                if (player.Coin < price)
                {
                    return EC.CoinNotEnough;
                }
                player.Coin -= price;
                ClientSync.Update(s, player, nameof(Player.Coin), player.Coin);
            }
            for (int i = 0; i < define.Amount; i++)
            {
                var material = new Material
                {
                    SyncId = World.NewSyncId(),
                    UserId = player.UserId,
                    MaterialId = World.NewMaterialId(),
                    DefineName = define.Name,
                    Expired = DateTime.MaxValue,
                };
                player.Materials.Add(material.MaterialId, material);
                ClientSync.LongKeyAdd(s, player, nameof(Player.Materials), material.MaterialId, material);
            }
            Logger.Instance.LogInfo("{0} bought {1} for {2} {3}", player.UserId, define.Name, price, byDiamond ? "diamond" : "coin");
            return EC.Success;
        }
    }
}
