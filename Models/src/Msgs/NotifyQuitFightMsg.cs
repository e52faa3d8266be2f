/*
 * Notice of quitting a fight, carrying only a map name string.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyQuitFightMsg)]
    [MessagePackObject]
    public struct NotifyQuitFightMsg
    {
        [Key(0)]
        public string MapName;
    }
}
