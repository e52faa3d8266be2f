/*
 * Skill-fire flow. The request names a target user, a skill entity id and start and end points.
 * The reply echoes SkillEntityId with an ErrorCode, and the notice repeats target, skill and
 * points.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.FireSkillReqMsg)]
    [MessagePackObject]
    public struct FireSkillReqMsg
    {
        [Key(0)]
        public int TargetUserId;

        /// <summary>
        /// This id is a ushort, while the ChongLie notice uses a ulong SkillId, so the two ids do
        /// not share one type.
        /// </summary>
        [Key(1)]
        public ushort SkillEntityId;

        [Key(2)]
        public LinePoint StartPoint;

        [Key(3)]
        public LinePoint EndPoint;
    }

    [NetMessage((ushort)NetMessageType.FireSkillRspMsg)]
    [MessagePackObject]
    public struct FireSkillRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public ushort SkillEntityId;
    }

    [NetMessage((ushort)NetMessageType.NotifyFireSkillMsg)]
    [MessagePackObject]
    public struct NotifyFireSkillMsg
    {
        /// <summary>
        /// The request has no attacker field; the notice adds it.
        /// </summary>
        [Key(0)]
        public int AttackerId;

        [Key(1)]
        public int TargetId;

        [Key(2)]
        public ushort SkillEntityId;

        [Key(3)]
        public LinePoint StartPoint;

        [Key(4)]
        public LinePoint EndPoint;
    }
}
