/*
 * Notice of entering a fight, carrying a full Player object.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyEnterFightMsg)]
    [MessagePackObject]
    public struct NotifyEnterFightMsg
    {
        [Key(0)]
        public Player Player;
    }
}
