/*
 * Four per-player settlement records, one for each mode, serialized with MessagePack. Each struct
 * has the same eight integer properties at keys 0 to 7. They differ only in the public field at
 * key 8, so the first eight encoded elements line up across all four types.
 */
using MessagePack;

namespace Models.Msgs {
    [MessagePackObject]
    public struct FunModeSettleInfo : IFightSettleDetails {
        /// <summary>
        /// Integer keys make MessagePack encode the struct as an array indexed by key, so
        /// renumbering a key shifts positions and breaks decoding of data written earlier.
        /// </summary>
        [Key(0)]
        public int UserId { get; set; }
        [Key(1)]
        public int Union { get; set; }
        [Key(2)]
        public int UnionErasedCellsCount { get; set; }
        [Key(3)]
        public int PersonalErasedCellsCount { get; set; }
        [Key(4)]
        public int ValidCellsMaxCount { get; set; }
        [Key(5)]
        public int MaxComboxCount { get; set; }
        [Key(6)]
        public int Score { get; set; }
        [Key(7)]
        public int Ranking { get; set; }
        /// <summary>
        /// Key 8 is a plain public field rather than a property, and MessagePack serializes it by
        /// its key the same way.
        /// </summary>
        [Key(8)]
        public int TotalScore;
    }

    /// <summary>
    /// Same layout as FunModeSettleInfo, except that key 8 holds DivisionExp instead of TotalScore.
    /// </summary>
    [MessagePackObject]
    public struct CompetitionModeSettleInfo : IFightSettleDetails {
        [Key(0)]
        public int UserId { get; set; }
        [Key(1)]
        public int Union { get; set; }
        [Key(2)]
        public int UnionErasedCellsCount { get; set; }
        [Key(3)]
        public int PersonalErasedCellsCount { get; set; }
        [Key(4)]
        public int ValidCellsMaxCount { get; set; }
        [Key(5)]
        public int MaxComboxCount { get; set; }
        [Key(6)]
        public int Score { get; set; }
        [Key(7)]
        public int Ranking { get; set; }
        [Key(8)]
        public int DivisionExp;
    }

    [MessagePackObject]
    public struct RoomModeSettleInfo : IFightSettleDetails {
        [Key(0)]
        public int UserId { get; set; }
        [Key(1)]
        public int Union { get; set; }
        [Key(2)]
        public int UnionErasedCellsCount { get; set; }
        [Key(3)]
        public int PersonalErasedCellsCount { get; set; }
        [Key(4)]
        public int ValidCellsMaxCount { get; set; }
        [Key(5)]
        public int MaxComboxCount { get; set; }
        [Key(6)]
        public int Score { get; set; }
        [Key(7)]
        public int Ranking { get; set; }
        [Key(8)]
        public int TotalScore;
    }

    /// <summary>
    /// Encodes to the same layout as FunModeSettleInfo and RoomModeSettleInfo, so the receiver must
    /// already know which type to decode.
    /// </summary>
    [MessagePackObject]
    public struct FastSpeedModeSettleInfo : IFightSettleDetails {
        [Key(0)]
        public int UserId { get; set; }
        [Key(1)]
        public int Union { get; set; }
        [Key(2)]
        public int UnionErasedCellsCount { get; set; }
        [Key(3)]
        public int PersonalErasedCellsCount { get; set; }
        [Key(4)]
        public int ValidCellsMaxCount { get; set; }
        [Key(5)]
        public int MaxComboxCount { get; set; }
        [Key(6)]
        public int Score { get; set; }
        [Key(7)]
        public int Ranking { get; set; }
        [Key(8)]
        public int TotalScore;
    }
}
