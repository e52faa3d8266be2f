/*
 * Response-only type that returns a list of recommended PlayerInfo entries with an ErrorCode.
 */
using MessagePack;
using Network;
using System.Collections.Generic;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.GetRecommendPlayerInfosRspMsg)]
    [MessagePackObject]
    public struct GetRecommendPlayerInfosRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public List<PlayerInfo> PlayerInfos;
    }
}
