/*
 * A MessagePack world notification carrying a type, text content and timestamp at keys 0–2, tagged
 * with NetMessage number 1168.
 */
using MessagePack;
using Network;
using System;

namespace Models.Msgs
{
    /// <summary>
    /// 世界通知
    /// </summary>
    [NetMessage(1168)]
    [MessagePackObject]
    public struct ReceiveWorldNotificationMsg
    {
        [Key(0)]
        public WorldNotificationType Type { get; set; }
        /// <summary>
        /// Content is a string and may be null when never set.
        /// </summary>
        [Key(1)]
        public string Content { get; set; }
        /// <summary>
        /// 发送时间
        /// </summary>
        [Key(2)]
        public DateTime AddTime { get; set; }
    }
}
