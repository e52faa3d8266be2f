using MessagePack;

namespace Models
{
    /// <summary>
    /// 聊天消息
    /// </summary>
	[MessagePackObject]
    public class ChatMessage
    {
        /// <summary>
        /// 聊天类型
        /// </summary>
        [Key(0)]
        public ChatType ChatType { get; set; }

        /// <summary>
        /// 发送者
        /// </summary>
        [Key(1)]
        public ChatContact Sender { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        [Key(2)]
        public string Content { get; set; }

        /// <summary>
        /// Sender is never null after construction, so callers can fill it with CopyFrom directly.
        /// </summary>
        public ChatMessage()
        {
            Sender = new ChatContact();
        }
    }
}
