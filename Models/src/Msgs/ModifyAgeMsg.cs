/*
 * Sends a new age as an int. The reply returns only an ErrorCode and does not return the stored
 * age.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.ModifyAgeReqMsg)]
    [MessagePackObject]
    public struct ModifyAgeReqMsg
    {
        [Key(0)]
        public int Age;
    }

    [NetMessage((ushort)NetMessageType.ModifyAgeRspMsg)]
    [MessagePackObject]
    public struct ModifyAgeRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
