/*
 * Notice of a state change, with a numeric StateId and a long RemainingTime.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyStateChangedMsg)]
    [MessagePackObject]
    public struct NotifyStateChangedMsg
    {
        [Key(0)]
        public int StateId;

        [Key(1)]
        public long RemainingTime;
    }
}
