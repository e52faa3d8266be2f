/*
 * Notice naming the user id that left a fight.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyLeaveFightMsg)]
    [MessagePackObject]
    public struct NotifyLeaveFightMsg
    {
        [Key(0)]
        public int UserId;
    }
}
