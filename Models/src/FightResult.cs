/*
 * Holds one player's outcome of a fight, serialized with MessagePack under integer keys 0 to 9;
 * IsWin and UnionMaxComboxCount are marked IgnoreMember and are left out of that data.
 */
using MessagePack;

namespace Models
{
    [MessagePackObject]
    public class FightResult
    {
        [Key(0)]
        public int UserId { get; set; }

        [Key(1)]
        public int Union { get; set; }

        [Key(2)]
        public int UnerasedCellsCount { get; set; }

        [Key(3)]
        public int PersonalErasedCellsCount { get; set; }

        [Key(4)]
        public int UnionErasedCellsCount { get; set; }

        [Key(5)]
        public int PersonalMaxComboxCount { get; set; }

        [Key(6)]
        public int Score { get; set; }

        [Key(7)]
        public int Ranking { get; set; }

        [Key(8)]
        public int UnionRanking { get; set; }

        [Key(9)]
        public bool Escaped { get; set; }

        [IgnoreMember]
        public bool IsWin
        {
            // Ranking counts from zero, so only the player whose Ranking is 0 is treated as the
            // winner.
            get { return Ranking == 0; }
        }

        [IgnoreMember]
        public int UnionMaxComboxCount { get; set; }
    }
}
