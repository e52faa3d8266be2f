/*
 * MessagePack record of a skill being fired, with the attacker id, the target id and the skill
 * name.
 */
using MessagePack;

namespace Models
{
    [MessagePackObject]
    public struct FireSkillRecord
    {
        [Key(0)]
        public int Attacker;
        [Key(1)]
        public int Target;
        [Key(2)]
        public string SkillName;
    }
}
