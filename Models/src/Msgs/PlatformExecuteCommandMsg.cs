/*
 * Asks a platform, by id, to run a named command with one string parameter. The response echoes
 * the Command name and returns a Result string with an ErrorCode.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.PlatformExecuteCommandReqMsg)]
    [MessagePackObject]
    public struct PlatformExecuteCommandReqMsg
    {
        [Key(0)]
        public int PlatformId;

        [Key(1)]
        public string Command;

        [Key(2)]
        public string Param;
    }

    [NetMessage((ushort)NetMessageType.PlatformExecuteCommandRspMsg)]
    [MessagePackObject]
    public struct PlatformExecuteCommandRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public string Command;

        [Key(2)]
        public string Result;
    }
}
