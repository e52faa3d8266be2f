/*
 * Pairs a LinePoint with a LineCell in one MessagePack value.
 */
using MessagePack;

namespace Models.Msgs
{
    [MessagePackObject]
    public struct PointLineCell
    {
        [Key(0)]
        public LinePoint Point;

        [Key(1)]
        public LineCell Cell;
    }
}
