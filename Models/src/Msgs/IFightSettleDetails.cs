/*
 * Read-only view of one participant's fight settlement, covering identity, placement, score, and
 * cell and combo counters; implementers supply only getters.
 */
namespace Models.Msgs
{
    public interface IFightSettleDetails
    {
        int UserId { get; }

        int Union { get; }

        int Ranking { get; }

        int Score { get; }

        int UnionErasedCellsCount { get; }

        int PersonalErasedCellsCount { get; }

        int ValidCellsMaxCount { get; }

        int MaxComboxCount { get; }
    }
}
