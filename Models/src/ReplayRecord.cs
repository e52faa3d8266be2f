/*
 * One replay step, serialized with MessagePack. Sequence orders the steps, RecordType says which
 * kind of step this is, and the payload field whose name matches that kind holds the data for the
 * step.
 */
using MessagePack;
using System.Collections.Generic;

namespace Models
{
    [MessagePackObject]
    public struct ReplayRecord
    {
        /// <summary>
        /// MessagePack stores these fields by their Key numbers, so changing a number breaks
        /// reading data written with the old numbering.
        /// </summary>
        [Key(0)]
        public long Sequence;
        [Key(1)]
        public ReplayRecordType RecordType;
        [Key(2)]
        public GameMode Mode;
        [Key(3)]
        public LineGrid LineGrid;
        [Key(4)]
        public List<FightContext> FightContexts;
        [Key(5)]
        public ConnectCellRecord ConnectLineCellRecord;
        [Key(6)]
        public FireSkillRecord FireSkillRecord;
        [Key(7)]
        public ZhaDanSkillRecord FireSkillZhaDanRecord;
        [Key(8)]
        public ChongLieSkillRecord FireChongLieSkillRecord;
    }
}
