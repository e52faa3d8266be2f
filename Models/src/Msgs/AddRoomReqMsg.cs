/*
 * Request message 1078, asking to create a room from a scheme name, a map name and a set of room
 * options.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1078)]
    [MessagePackObject]
    public struct AddRoomReqMsg
    {
        [Key(0)]
        public string SchemeName;
        [Key(1)]
        public string MapName;
        [Key(2)]
        public RoomOption Option;
    }
}
