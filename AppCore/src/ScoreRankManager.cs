/*
 * Caches, for each ScoreRankType, one rank list, the player's own entry and the change tag the
 * server sent with them. GetRanks sends that tag back. The response handler overwrites all three
 * caches only when the server returns a list, so an unchanged board costs no list transfer. Stop
 * unregisters the handler and empties every cache.
 */
using Common;
using Models;
using Models.Msgs;
using Network;
using System;
using System.Collections.Generic;

namespace AppCore
{
    // 积分排行榜管理器(按排行榜类型缓存)
    public class ScoreRankManager : Singleton<ScoreRankManager>
    {
        // 各类型的排行榜
        public IReadOnlyDictionary<ScoreRankType, List<ScoreRank>> TypedRanks
        {
            get { return _typedRanks; }
        }
        // 各类型中自己的排名
        public IReadOnlyDictionary<ScoreRankType, ScoreRank> TypedMyRanks
        {
            get { return _typedMyRanks; }
        }
        // 获取排行榜应答事件
        public Action<ScoreRankManager, int, ScoreRankType> OnGetRanks { get; set; }

        private readonly Dictionary<ScoreRankType, List<ScoreRank>> _typedRanks = new Dictionary<ScoreRankType, List<ScoreRank>>();
        private readonly Dictionary<ScoreRankType, ScoreRank> _typedMyRanks = new Dictionary<ScoreRankType, ScoreRank>();
        private readonly Dictionary<ScoreRankType, long> _changeTags = new Dictionary<ScoreRankType, long>();

        public void Start()
        {
            NetClientServiceManager.Instance.RegisterHandler<GetScoreRanksRspMsg>(HandleGetScoreRanksRspMsg);
        }
        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<GetScoreRanksRspMsg>();

            _typedRanks.Clear();
            _typedMyRanks.Clear();
            _changeTags.Clear();
        }

        // 获取排行榜(带上缓存的变更标记, 未变更时服务器不再发送列表)
        public int GetRanks(ScoreRankType type)
        {
            var req = new GetScoreRanksReqMsg();
            req.Type = type;
            // With no cached tag, TryGetValue sets ChangeTag to 0, and that is what the first
            // request for a type sends, including the first one after Stop.
            _changeTags.TryGetValue(type, out req.ChangeTag);

            if(!NetClientServiceManager.Instance.Send(ref req))
                return ErrorCodes.NetworkError;
            else
                return ErrorCodes.OK;
        }

        private void HandleGetScoreRanksRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<GetScoreRanksRspMsg>();
            // Ranks为null表示与缓存相同
            if(msg.ErrorCode == ErrorCodes.OK && msg.Ranks != null)
            {
                // All three entries for the type are written together, so the list, own rank and
                // tag always come from the same response.
                _typedRanks[msg.Type] = msg.Ranks;
                _typedMyRanks[msg.Type] = msg.MyRank;
                _changeTags[msg.Type] = msg.ChangeTag;
            }
            // Raised for every response, including errors and unchanged boards. In those cases
            // TypedRanks still holds the earlier list, or has no entry for the type.
            OnGetRanks?.Invoke(this, msg.ErrorCode, msg.Type);
        }
    }
}
