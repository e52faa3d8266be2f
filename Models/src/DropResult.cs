/*
 * A single drop outcome: its type plus an integer and a string value, serialized by MessagePack.
 */
using MessagePack;

namespace Models
{
	[MessagePackObject]
    public class DropResult
    {
        [Key(0)]
        public DropType Type { get; set; }
        [Key(1)]
        public int IntValue { get; set; }
        [Key(2)]
        public string StrValue { get; set; }
    }
}
