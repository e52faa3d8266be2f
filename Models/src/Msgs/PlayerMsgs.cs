/*
 * Player messages for taking a mission award and asking for recommended players; each struct
 * carries its NetMessageType id and is serialized by MessagePack by its Key indexes.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Takes the award of the named mission.
    /// </summary>
    [NetMessage((ushort)NetMessageType.TakeMissionReqMsg)]
    [MessagePackObject]
    public struct TakeMissionReqMsg
    {
        /// <summary>
        /// Key indexes fix each field's place in the serialized data, so both ends must keep them
        /// matched.
        /// </summary>
        [Key(0)]
        public string Name;
    }

    [NetMessage((ushort)NetMessageType.TakeMissionRspMsg)]
    [MessagePackObject]
    public struct TakeMissionRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public string Name;
    }

    /// <summary>
    /// Answered by GetRecommendPlayerInfosRspMsg.
    /// </summary>
    [NetMessage((ushort)NetMessageType.GetRecommendPlayerInfosReqMsg)]
    [MessagePackObject]
    public struct GetRecommendPlayerInfosReqMsg
    {
    }
}
