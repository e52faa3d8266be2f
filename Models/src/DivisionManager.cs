/*
 * Loads the division table and two name lists from JSON config, then answers lookups over the
 * table: experience to row, division, level and star to row, clamping experience and picking a
 * randomized experience for a row. Start must run before any other member, since the table is null
 * until then. MaxExp and GetItem by experience also need a non-empty table.
 */
using System.Linq;
using Common;

namespace Models
{
    public class DivisionManager : Singleton<DivisionManager>
    {
        public DivisionItem[] DivisionTable { get; private set; }
        public string[] DivisionNames { get; private set; }
        public string[] DivisionLevelNames { get; private set; }
        public int DivisionCount { get; private set; }
        public int DivisionLevelCount { get; private set; }
        public int DivisionStarCount { get; private set; }
        public int MinDivision => 0;
        public int MaxDivision { get; private set; }
        public int MinDivisionLevel => 0;
        public int MaxDivisionLevel { get; private set; }
        public int MinDivisionStar => 0;

        public int MaxDivisionStar { get; private set; }
        public int MinExp => 0;

        public int MaxExp
        {
            get
            {
                // Last throws on an empty table; e.g. a final row with ThresholdExp 5000 and UpExp
                // 200 gives 5199.
                DivisionItem item = DivisionTable.Last();
                return item.ThresholdExp + item.UpExp - 1;
            }
        }

        public void Start()
        {
            DivisionTable = ConfigManager.Instance.Get<DivisionItem[]>("DivisionTable.json");
            DivisionNames = ConfigManager.Instance.Get<string[]>("DivisionNames.json");
            DivisionLevelNames = ConfigManager.Instance.Get<string[]>("DivisionLevelNames.json");

            foreach (DivisionItem item in DivisionTable)
            {
                if (MaxDivision < item.Division)
                {
                    MaxDivision = item.Division;
                }

                if (MaxDivisionLevel < item.DivisionLevel)
                {
                    MaxDivisionLevel = item.DivisionLevel;
                }

                if (MaxDivisionStar < item.DivisionStar)
                {
                    MaxDivisionStar = item.DivisionStar;
                }
            }

            // Counts span from 0 to the maximum inclusive; divisions 0 to 5 give 6.
            DivisionCount = MaxDivision - MinDivision + 1;
            DivisionLevelCount = MaxDivisionLevel - MinDivisionLevel + 1;
            DivisionStarCount = MaxDivisionStar - MinDivisionStar;
        }

        public void Stop()
        {

        }

        public DivisionItem GetItem(int exp)
        {
            // Returns the row before the first one whose threshold exceeds exp, which is the
            // matching band when rows are sorted by ThresholdExp; e.g. thresholds 0, 100, 250 and
            // exp 120 give the 100 row, and exp below the first threshold gives the first row.
            for (int i = 0; i < DivisionTable.Length; ++i)
            {
                DivisionItem item = DivisionTable[i];
                if (exp < item.ThresholdExp)
                {
                    return i > 0 ? DivisionTable[i - 1] : item;
                }
            }
            
            // No threshold exceeds exp, so the top row applies.
            return DivisionTable.Last();
        }

        public DivisionItem GetItem(int division, int level, int star)
        {
            foreach (DivisionItem item in DivisionTable)
            {
                if (item.Division == division && item.DivisionLevel == level && item.DivisionStar == star)
                {
                    return item;
                }
            }
            return null;
        }
        
        public int ClampExp(int exp)
        {
            if (exp < MinExp)
            {
                exp = MinExp;
            }

            // Values at or above MaxExp settle on MaxExp, the last experience point of the top
            // row.
            if (exp >= MaxExp)
            {
                exp = MaxExp;
            }

            return exp;
        }

        public void ClampExp(ref int exp)
        {
            exp = ClampExp(exp);
        }

        /// <summary>
        /// 随机整理的积分
        /// </summary>
        public int RandExp(int division, int level, int star, float fluctuation)
        {
            // The lowest and highest rows of the division bound the result; if either, or the
            // requested row, is missing the method returns 0.
            DivisionItem minDivision = GetItem(division, MinDivisionLevel, MinDivisionStar);
            if (minDivision == null)
            {
                return 0;
            }

            DivisionItem maxDivision = GetItem(division, MaxDivisionLevel, MaxDivisionStar);
            if (maxDivision == null)
            {
                return 0;
            }

            DivisionItem item = GetItem(division, level, star);
            if (item == null)
            {
                return 0;
            }

            // Scales the row's threshold by 1 plus an offset drawn by SafeRandom with -fluctuation
            // and fluctuation as bounds, then clamps into the division; e.g. threshold 1000 with
            // offset 0.1 gives 1100, capped at the top row's threshold rather than its end.
            int exp = (int)System.Math.Round(item.ThresholdExp * (1f + SafeRandom.Instance.Next(-fluctuation, fluctuation)));
            if (exp < minDivision.ThresholdExp)
            {
                exp = minDivision.ThresholdExp;
            }
            if (exp > maxDivision.ThresholdExp)
            {
                exp = maxDivision.ThresholdExp;
            }
            return exp;
        }
    }
}
