/*
 * MessagePack messages for sending chat to a player, a room or the world, and for receiving a chat
 * message or a send failure. The three send variants differ only in their target: the room and
 * world sends carry no id, only content.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Chat sends have no reply: the message comes back as ReceiveChatMessageMsg, or SendChatFailMsg
    /// tells why it was refused.
    /// </summary>
    [NetMessage((ushort)NetMessageType.SendChatToPlayerMsg)]
    [MessagePackObject]
    public struct SendChatToPlayerMsg
    {
        [Key(0)]
        public int ReceiverId;

        [Key(1)]
        public string Content;
    }

    [NetMessage((ushort)NetMessageType.SendChatToRoomMsg)]
    [MessagePackObject]
    public struct SendChatToRoomMsg
    {
        [Key(0)]
        public string Content;
    }

    [NetMessage((ushort)NetMessageType.SendChatToWorldMsg)]
    [MessagePackObject]
    public struct SendChatToWorldMsg
    {
        [Key(0)]
        public string Content;
    }

    [NetMessage((ushort)NetMessageType.ReceiveChatMessageMsg)]
    [MessagePackObject]
    public struct ReceiveChatMessageMsg
    {
        /// <summary>
        /// Wraps a ChatMessage model instead of flat fields, so receivers get the whole message
        /// object.
        /// </summary>
        [Key(0)]
        public ChatMessage Message;
    }

    [NetMessage((ushort)NetMessageType.SendChatFailMsg)]
    [MessagePackObject]
    public struct SendChatFailMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
