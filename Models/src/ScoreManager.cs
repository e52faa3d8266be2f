/*
 * Loads a rank table from configuration and maps scores onto its entries. GetItem, MaxScore and
 * RandScore all read ScoreTable, so Start must run first, and GetItem expects entries ordered by
 * rising ThresholdScore. Scores are clamped only from above, since MinScore is int.MinValue.
 */
using Common;
using System;
using System.Linq;

namespace Models
{
    public class ScoreManager : Singleton<ScoreManager>
    {
        // 段位表
        public ScoreItem[] ScoreTable { get; private set; }

        // 最小段位积分
        public int MinScore { get { return int.MinValue; } }

        // 最大段位积分
        public int MaxScore
        {
            get
            {
                var last = ScoreTable.Last();
                // Highest score inside the last rank: a last entry with threshold 2000 and UpScore
                // 500 gives 2499.
                return last.ThresholdScore + last.UpScore - 1;
            }
        }

        public void Start()
        {
            ScoreTable = Singleton<ConfigManager>.Instance.Get<ScoreItem[]>("ScoreTable.json");
        }

        public void Stop()
        {

        }

        public ScoreItem GetItem(int score)
        {
            // With thresholds 0, 100 and 200, a score of 150 stops at 200 and returns the 100
            // entry, -5 stops at the first entry and returns it, and 500 falls through to the
            // last.
            for (int i = 0; i < ScoreTable.Length; ++i)
            {
                var scoreItem = ScoreTable[i];
                if (score < scoreItem.ThresholdScore)
                {
                    if (i > 0)
                        return ScoreTable[i - 1];
                    return scoreItem;
                }
            }
            return ScoreTable.Last();
        }

        // 夹值积分
        public int ClampScore(int score)
        {
            // Only the upper bound applies, so 3000 becomes MaxScore when that is lower, while
            // negatives pass unchanged.
            if (score > MaxScore)
                score = MaxScore;
            return score;
        }

        public void ClampScore(ref int score)
        {
            score = ClampScore(score);
        }

        // 随机积分
        public int RandScore(int level, float fluctuation)
        {
            // Scales the level's threshold by one plus a random offset in the fluctuation range,
            // so threshold 1000 with offset 0.05 gives 1050, then clamps; level indexes the table
            // directly.
            int score = (int)Math.Round(ScoreTable[level].ThresholdScore * (1.0f + SafeRandom.Instance.Next(-fluctuation, fluctuation)));
            return ClampScore(score);
        }

    }
}
