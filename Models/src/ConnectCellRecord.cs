/*
 * MessagePack record of one line-connect move: the acting operator, their union, the path of
 * points that was connected, and the current and maximum combo counts.
 */
using MessagePack;
using System.Collections.Generic;

namespace Models
{
    [MessagePackObject]
    public struct ConnectCellRecord
    {
        [Key(0)]
        public int OperatorId;
        [Key(1)]
        public int Union;
        [Key(2)]
        public List<LinePoint> Path;
        [Key(3)]
        public int Combo;
        [Key(4)]
        public int MaxCombo;
    }
}
