/*
 * MessagePack-serialized room settings, holding only the props mode option.
 */
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    [MessagePackObject]
    public class RoomOption
    {
        // 道具模式选项
        [Key(0)]
        public PropsModeOption PropsModeOption { get; set; }
    }
}
