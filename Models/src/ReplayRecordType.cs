/*
 * Kinds of replay step, used to tell which ReplayRecord payload field applies.
 */
namespace Models
{
    public enum ReplayRecordType
    {
        InitLineGridLayout,
        PlayerEnterGame,
        ConnectLineCell,
        FireSkill,
        FireSkillZhaDan,
        FireSkillChongLie,
        BattleOver
    }
}
