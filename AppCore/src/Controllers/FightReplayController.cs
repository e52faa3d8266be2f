/*
 * Requests a fight's replay data from the server and turns the reply into a replay player for
 * listeners. Start registers the response handler and Stop removes it, so GetFightReplayData only
 * leads to an OnGetFightReplayDataRsp event between those two calls.
 */
using System;
using System.Collections.Generic;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore.Controllers
{
    /// <summary>
    /// 对战录像回放控制器
    /// </summary>
    public class FightReplayController : Singleton<FightReplayController>
    {
        /// <summary>
        /// Arguments are the server's error code and the player, which is null unless the code is
        /// OK.
        /// </summary>
        public event Action<int, IReplayPlayer> OnGetFightReplayDataRsp;

        public void Start()
        {
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<GetFightReplayDataRspMsg>(HandleGetFightReplayDataRspMsg);
        }

        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<GetFightReplayDataRspMsg>();
        }

        public int GetFightReplayData(long fightId)
        {
            GetFightReplayDataReqMsg message = new GetFightReplayDataReqMsg
            {
                FightId = fightId
            };
            // Only reports whether the request was sent; the replay arrives later through the
            // handler.
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        private void HandleGetFightReplayDataRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<GetFightReplayDataRspMsg>();
            IReplayPlayer replayPlayer = null;
            if (message.ErrorCode == ErrorCodes.OK)
            {
                // Data is a MessagePack-serialized list of ReplayRecord, wrapped together with the
                // reply's fight id.
                var records = MessagePack.MessagePackSerializer.Deserialize<List<ReplayRecord>>(message.Data);
                replayPlayer = new FightReplayPlayer(message.FightId, records);
            }
            OnGetFightReplayDataRsp?.Invoke(message.ErrorCode, replayPlayer);
        }
    }
}
