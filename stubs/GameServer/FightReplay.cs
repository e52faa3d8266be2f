// Stand-in for the game server: fight replays, recorded as the client's FightReplayPlayer reads them (a MessagePack List<ReplayRecord>).
using System.Collections.Generic;
using MessagePack;
using Models;
using Models.Msgs;

namespace GameServer
{
    public partial class Fight
    {
        /// <summary>What happened in the fight, in order, from the board's layout to the end.</summary>
        public readonly List<ReplayRecord> Records = new List<ReplayRecord>();

        public void Record(ReplayRecord record)
        {
            record.Sequence = Records.Count;
            record.Mode = Map.GameMode;
            Records.Add(record);
        }
    }

    public class ReplayHandlers
    {
        public ReplayHandlers(Server server)
        {
            server.Agent.On<GetFightReplayDataReqMsg>((s, m) =>
            {
                // 只有打完（记到 BattleOver）的战斗才有录像。
                bool found = server.World.Fights.TryGetValue(m.FightId, out var fight) && fight.Records.Exists(r => r.RecordType == ReplayRecordType.BattleOver);
                s.Send(new GetFightReplayDataRspMsg
                {
                    ErrorCode = found ? EC.Success : EC.FightReplayDataNotFound,
                    FightId = m.FightId,
                    Data = found ? MessagePackSerializer.Serialize(fight.Records) : null,
                });
            });
        }
    }
}
