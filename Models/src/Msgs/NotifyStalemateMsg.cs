/*
 * Notice of a stalemate, naming only the union it concerns.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyStalemateMsg)]
    [MessagePackObject]
    public struct NotifyStalemateMsg
    {
        [Key(0)]
        public int Union;
    }
}
