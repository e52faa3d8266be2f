/*
 * Declares four battle-settlement notifications, each tagged with its own NetMessage number and
 * serialized by MessagePack under integer keys 0–2. All share the winner union and fight id
 * through INotifyFightSettleMsg and differ only in the element type of Results. Key numbers, not
 * member names, fix each value's position on the wire, so changing them breaks compatibility with
 * peers.
 */
using MessagePack;
using Network;
using System.Collections.Generic;

namespace Models.Msgs
{
    /// <summary>
    /// 战斗结果通知
    /// </summary>
    [NetMessage(1025)]
    [MessagePackObject]
    public struct NotifyFunModeSettleMsg : INotifyFightSettleMsg
    {
        [Key(0)]
        public int WinnerUnion { get; set; }
        /// <summary>
        /// 战斗Id
        /// </summary>
        [Key(1)]
        public long FightId { get; set; }
        /// <summary>
        /// Results is a public field rather than a property; MessagePack still serializes it at key
        /// 2, and in a default-constructed struct it stays null until assigned.
        /// </summary>
        [Key(2)]
        public List<FunModeSettleInfo> Results;
    }
    /// <summary>
    /// 战斗结果通知
    /// </summary>
    [NetMessage(1026)]
    [MessagePackObject]
    public struct NotifyCompetitionModeSettleMsg : INotifyFightSettleMsg
    {
        [Key(0)]
        public int WinnerUnion { get; set; }
        /// <summary>
        /// 战斗Id
        /// </summary>
        [Key(1)]
        public long FightId { get; set; }

        [Key(2)]
        public List<CompetitionModeSettleInfo> Results;
    }
    /// <summary>
    /// 战斗结果通知
    /// </summary>
    [NetMessage(1027)]
    [MessagePackObject]
    public struct NotifyRoomModeSettleMsg : INotifyFightSettleMsg
    {
        [Key(0)]
        public int WinnerUnion { get; set; }
        /// <summary>
        /// 战斗Id
        /// </summary>
        [Key(1)]
        public long FightId { get; set; }

        [Key(2)]
        public List<RoomModeSettleInfo> Results;
    }
    /// <summary>
    /// Same key layout as the three messages above, under NetMessage number 1028.
    /// </summary>
    [NetMessage(1028)]
    [MessagePackObject]
    public struct NotifyFastSpeedModeSettleMsg : INotifyFightSettleMsg
    {
        [Key(0)]
        public int WinnerUnion { get; set; }
        /// <summary>
        /// 战斗Id
        /// </summary>
        [Key(1)]
        public long FightId { get; set; }

        [Key(2)]
        public List<FastSpeedModeSettleInfo> Results;

    }
}
