/*
 * Read-only contract for a settlement notice that exposes the winning union and the fight id.
 */
namespace Models.Msgs
{
    public interface INotifyFightSettleMsg
    {
        int WinnerUnion { get; }
        long FightId { get; }
    }
}
