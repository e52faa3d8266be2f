/*
 * MessagePack record of a ZhaDan skill use: the target user, the union, the start and end grid
 * points, and the current and maximum combo counts.
 */
using MessagePack;

namespace Models
{
    [MessagePackObject]
    public struct ZhaDanSkillRecord
    {
        [Key(0)]
        public int TargetUserId;
        [Key(1)]
        public int Union;
        [Key(2)]
        public LinePoint StartPoint;
        [Key(3)]
        public LinePoint EndPoint;
        [Key(4)]
        public int Combo;
        [Key(5)]
        public int MaxCombo;
    }
}
