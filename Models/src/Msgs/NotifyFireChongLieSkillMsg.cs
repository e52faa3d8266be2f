/*
 * Notice of a ChongLie skill firing, with a ulong skill id, the union and a LineGrid named
 * NewGrid.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.NotifyFireChongLieSkillMsg)]
    [MessagePackObject]
    public struct NotifyFireChongLieSkillMsg
    {
        [Key(0)]
        public ulong SkillId;

        [Key(1)]
        public int Union;

        [Key(2)]
        public LineGrid NewGrid;
    }
}
