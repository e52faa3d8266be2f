/*
 * Holds numeric settings and an array of time ranges with no logic of its own, so every value is
 * whatever populated the properties.
 */
using Common;

namespace Models
{
    public class Misc
    {
        public int ScoreOfModifySignature { get; set; }

        public int DivisionExpOfModifySignature { get; set; }

        public int DiamondOfModifyNickName { get; set; }

        public int MaxFriendCount { get; set; }

        public int MaxAddFriendCount { get; set; }

        public int MaxBlockCount { get; set; }

        public int ScoreOfSendChatToWorld { get; set; }

        public int CdOfSendChatToWorld { get; set; }

        public int ComplainCd { get; set; }

        public int ScoreOfScoreRanks { get; set; }

        public int DivisionExpOfDivisionRanks { get; set; }

        public int ScoreOfMatchFight { get; set; }

        /// <summary>
        /// An array of RangeTimeSpan values; this class applies no ordering or overlap rule to its
        /// elements.
        /// </summary>
        public RangeTimeSpan[] UnderageCannotLoginTimeRanges { get; set; }

        public int AntiAddictionWarningAheadTime { get; set; }
    }
}
