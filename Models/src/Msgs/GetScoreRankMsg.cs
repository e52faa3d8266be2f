/*
 * Fetches a score ranking of one ScoreRankType. A ChangeTag goes out with the request, and a
 * ChangeTag comes back with Ranks and MyRank.
 */
using MessagePack;
using Network;
using System.Collections.Generic;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.GetScoreRanksReqMsg)]
    [MessagePackObject]
    public struct GetScoreRanksReqMsg
    {
        [Key(0)]
        public ScoreRankType Type;

        [Key(1)]
        public long ChangeTag;
    }

    [NetMessage((ushort)NetMessageType.GetScoreRanksRspMsg)]
    [MessagePackObject]
    public struct GetScoreRanksRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public ScoreRankType Type;

        /// <summary>
        /// Struct reference fields default to null, so this list is null after decoding if the
        /// sender left it unset.
        /// </summary>
        [Key(2)]
        public List<ScoreRank> Ranks;

        [Key(3)]
        public ScoreRank MyRank;

        [Key(4)]
        public long ChangeTag;
    }
}
