/*
 * Notice of a fight starting, carrying only a map name string.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyStartFightMsg)]
    [MessagePackObject]
    public struct NotifyStartFightMsg
    {
        [Key(0)]
        public string MapName;
    }
}
