/*
 * A one-way message made of a category string and a free-text content string.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.GMNotifyMsg)]
    [MessagePackObject]
    public struct GMNotifyMsg
    {
        [Key(0)]
        public string Category;

        [Key(1)]
        public string Content;
    }
}
