/*
 * Changes the nickname to the given string, with no limits set by this struct. The reply holds
 * only an ErrorCode.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.ModifyNickNameReqMsg)]
    [MessagePackObject]
    public struct ModifyNickNameReqMsg
    {
        [Key(0)]
        public string NickName;
    }

    [NetMessage((ushort)NetMessageType.ModifyNickNameRspMsg)]
    [MessagePackObject]
    public struct ModifyNickNameRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
