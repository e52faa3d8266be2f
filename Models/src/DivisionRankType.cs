/*
 * Selects which division ranking to query: this season, last season, or top.
 */
namespace Models
{
    public enum DivisionRankType
    {
        ThisSeason,
        LastSeason,
        Top
    }
}
