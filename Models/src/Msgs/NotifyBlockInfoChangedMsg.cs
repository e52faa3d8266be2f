/*
 * Pushes updated PlayerInfo for one entry of the block list, identified by BlockId.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyBlockInfoChangedMsg)]
    [MessagePackObject]
    public struct NotifyBlockInfoChangedMsg
    {
        [Key(0)]
        public int BlockId;

        [Key(1)]
        public PlayerInfo Info;
    }
}
