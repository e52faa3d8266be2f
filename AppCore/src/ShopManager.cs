/*
 * Sends buy-goods requests paid with coin or diamond and reports the server's replies through
 * events. Start must run before buying so the response handlers are registered. Each buy call only
 * reports whether the send succeeded, and the outcome arrives later as the error code passed to
 * OnBuyGoodsByCoin or OnBuyGoodsByDiamond.
 */
using System;
using Common;
using Models.Msgs;
using Network;

namespace AppCore
{
    public class ShopManager : Singleton<ShopManager>
    {
        /// <summary>
        /// Receives the response's error code for a coin purchase.
        /// </summary>
        public event Action<ShopManager, int> OnBuyGoodsByCoin;
        public event Action<ShopManager, int> OnBuyGoodsByDiamond;

        /// <summary>
        /// Registers one handler for each response type; Stop unregisters both.
        /// </summary>
        public void Start()
        {
            NetClientServiceManager.Instance.RegisterHandler<BuyGoodsByCoinRspMsg>(HandleBuyGoodsByCoinRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<BuyGoodsByDiamondRspMsg>(HandleBuyGoodsByDiamondRspMsg);
        }

        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<BuyGoodsByDiamondRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<BuyGoodsByCoinRspMsg>();
        }

        /// <summary>
        /// NetworkError means the request was not sent. OK only means it was sent, and the real
        /// result comes through OnBuyGoodsByCoin.
        /// </summary>
        public int BuyGoodsByCoin(string defineName)
        {
            var req = new BuyGoodsByCoinReqMsg { DefineName = defineName };
            if (!NetClientServiceManager.Instance.Send(ref req))
            {
                return ErrorCodes.NetworkError;
            }

            return ErrorCodes.OK;
        }

        /// <summary>
        /// Same contract as BuyGoodsByCoin; the result comes through OnBuyGoodsByDiamond.
        /// </summary>
        public int BuyGoodsByDiamond(string defineName)
        {
            var req = new BuyGoodsByDiamondReqMsg { DefineName = defineName };
            if (!NetClientServiceManager.Instance.Send(ref req))
            {
                return ErrorCodes.NetworkError;
            }

            return ErrorCodes.OK;
        }

        /// <summary>
        /// Forwards only the error code; the handler ignores the other response fields.
        /// </summary>
        void HandleBuyGoodsByCoinRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<BuyGoodsByCoinRspMsg>();
            OnBuyGoodsByCoin?.Invoke(this, rsp.ErrorCode);
        }

        void HandleBuyGoodsByDiamondRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<BuyGoodsByDiamondRspMsg>();
            OnBuyGoodsByDiamond?.Invoke(this, rsp.ErrorCode);
        }

    }
}
