/*
 * Prop skill kinds; ChongLie and ZhaDan each have a matching record struct in ReplayRecord.
 */
namespace Models
{
    public enum PropsSkillType
    {
        Default,
        ChongLieSkill,
        ZhaDanSkill,
        ZhiNanZhenSkill
    }
}
