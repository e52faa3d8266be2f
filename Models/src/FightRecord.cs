/*
 * MessagePack-serializable wrapper holding a list of replay records under key 0.
 */
using MessagePack;
using System.Collections.Generic;

namespace Models
{
    [MessagePackObject]
    public struct FightRecord
    {
        [Key(0)]
        public List<ReplayRecord> Data { get; set; }
    }
}
