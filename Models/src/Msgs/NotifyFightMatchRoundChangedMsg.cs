/*
 * Notice carrying a FightMatchRound value when the round changes.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyFightMatchRoundChangedMsg)]
    [MessagePackObject]
    public struct NotifyFightMatchRoundChangedMsg
    {
        [Key(0)]
        public FightMatchRound Round;
    }
}
