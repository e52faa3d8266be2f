/*
 * Caches division rank lists per rank type from server replies, along with the player's own rank
 * and a change tag for each type. Start registers the reply handler, and Stop unregisters it and
 * clears all three caches. GetRanks sends the cached tag so the server can leave out an unchanged
 * list. The reply handler updates the caches only when a list came back, but raises OnGetRanks in
 * every case, so listeners read TypedRanks after the event.
 */
using Common;
using Models;
using Models.Msgs;
using Network;
using System;
using System.Collections.Generic;

namespace AppCore
{
    // 段位排行榜管理器(按排行榜类型缓存)
    public class DivisionRankManager : Singleton<DivisionRankManager>
    {
        // 各类型的排行榜
        public IReadOnlyDictionary<DivisionRankType, List<DivisionRank>> TypedRanks
        {
            get { return _typedRanks; }
        }
        // 各类型中自己的排名
        public IReadOnlyDictionary<DivisionRankType, DivisionRank> TypedMyRanks
        {
            get { return _typedMyRanks; }
        }
        // 获取排行榜应答事件
        public Action<DivisionRankManager, int, DivisionRankType> OnGetRanks { get; set; }

        private readonly Dictionary<DivisionRankType, List<DivisionRank>> _typedRanks = new Dictionary<DivisionRankType, List<DivisionRank>>();
        private readonly Dictionary<DivisionRankType, DivisionRank> _typedMyRanks = new Dictionary<DivisionRankType, DivisionRank>();
        private readonly Dictionary<DivisionRankType, long> _changeTags = new Dictionary<DivisionRankType, long>();

        public void Start()
        {
            NetClientServiceManager.Instance.RegisterHandler<GetDivisionRanksRspMsg>(HandleGetDivisionRanksRspMsg);
        }
        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<GetDivisionRanksRspMsg>();

            _typedRanks.Clear();
            _typedMyRanks.Clear();
            _changeTags.Clear();
        }

        // 获取排行榜(带上缓存的变更标记, 未变更时服务器不再发送列表)
        public int GetRanks(DivisionRankType type)
        {
            var req = new GetDivisionRanksReqMsg();
            req.Type = type;
            // When no tag is cached, TryGetValue writes the default 0 into the request field.
            _changeTags.TryGetValue(type, out req.ChangeTag);

            if(!NetClientServiceManager.Instance.Send(ref req))
                return ErrorCodes.NetworkError;
            else
                return ErrorCodes.OK;
        }

        private void HandleGetDivisionRanksRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<GetDivisionRanksRspMsg>();
            // Ranks为null表示与缓存相同
            if(msg.ErrorCode == ErrorCodes.OK && msg.Ranks != null)
            {
                _typedRanks[msg.Type] = msg.Ranks;
                _typedMyRanks[msg.Type] = msg.MyRank;
                _changeTags[msg.Type] = msg.ChangeTag;
            }
            OnGetRanks?.Invoke(this, msg.ErrorCode, msg.Type);
        }
    }
}
