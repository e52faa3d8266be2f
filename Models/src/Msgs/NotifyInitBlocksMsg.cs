/*
 * Sends the whole block list at once; it is null after decoding if the sender left it unset.
 */
using MessagePack;
using Network;
using System.Collections.Generic;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyInitBlocksMsg)]
    [MessagePackObject]
    public struct NotifyInitBlocksMsg
    {
        [Key(0)]
        public List<Block> Blocks;
    }
}
