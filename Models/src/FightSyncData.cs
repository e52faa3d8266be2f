/*
 * Holds a battle snapshot for MessagePack: participant contexts, state id, countdown and each
 * side's grid, with grids held in a SortedList so they iterate in ascending key order.
 */
using System.Collections.Generic;
using MessagePack;

namespace Models
{
    [MessagePackObject]
    public class FightSyncData
    {
        [Key(0)]
        public List<FightContext> Contexts { get; set; } // 战场参与者上下文快照「务必必须做深度拷贝」

        [Key(1)]
        public int StateId { get; set; } // 战场状态ID

        [Key(2)]
        public long RemainingTime{ get; set; } // 倒计时剩余时间(状态=FightState.Fighting)

        [Key(3)]
        public SortedList<int, LineGrid> LineGrids { get; set; } // 战场各方棋盘棋格上下文快照「务必必须做深度拷贝」
    }
}
