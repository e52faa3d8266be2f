/*
 * MessagePack record of a ChongLie skill use: a union number and a new line grid.
 */
using MessagePack;

namespace Models
{
    [MessagePackObject]
    public struct ChongLieSkillRecord
    {
        [Key(0)]
        public int Union;
        [Key(1)]
        public LineGrid NewLineGrid;
    }
}
