/*
 * Fetches a division ranking of one DivisionRankType. A ChangeTag goes out with the request, and a
 * ChangeTag comes back with Ranks and MyRank.
 */
using MessagePack;
using Network;
using System.Collections.Generic;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.GetDivisionRanksReqMsg)]
    [MessagePackObject]
    public struct GetDivisionRanksReqMsg
    {
        [Key(0)]
        public DivisionRankType Type;

        [Key(1)]
        public long ChangeTag;
    }

    [NetMessage((ushort)NetMessageType.GetDivisionRanksRspMsg)]
    [MessagePackObject]
    public struct GetDivisionRanksRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public DivisionRankType Type;

        /// <summary>
        /// Struct reference fields default to null, so this list is null after decoding if the
        /// sender left it unset.
        /// </summary>
        [Key(2)]
        public List<DivisionRank> Ranks;

        [Key(3)]
        public DivisionRank MyRank;

        [Key(4)]
        public long ChangeTag;
    }
}
