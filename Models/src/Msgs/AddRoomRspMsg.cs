/*
 * Response message 1079, carrying an error code and the Room that was created.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1079)]
    [MessagePackObject]
    public struct AddRoomRspMsg
    {
        [Key(0)]
        public int ErrorCode;
        [Key(1)]
        public Room Room;
    }
}
