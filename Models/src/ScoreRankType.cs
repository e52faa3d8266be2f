/*
 * Selects which score ranking to query: this week, last week, or top.
 */
namespace Models
{
    public enum ScoreRankType
    {
        ThisWeek,
        LastWeek,
        Top
    }
}
