/*
 * Integer ids for the fight states, numbered one to four: ready, battling, end and settle.
 */
namespace Models
{
    public static class FightStateId
    {
        public const int ReadyBattleState = 1;
        public const int BattlingState = 2;
        public const int BattleendState = 3;
        public const int BattleSettleState = 4;
    }
}
