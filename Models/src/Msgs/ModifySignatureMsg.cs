/*
 * Sends a new signature string. The reply carries only an ErrorCode and does not echo the text.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.ModifySignatureReqMsg)]
    [MessagePackObject]
    public struct ModifySignatureReqMsg
    {
        [Key(0)]
        public string Signature;
    }

    [NetMessage((ushort)NetMessageType.ModifySignatureRspMsg)]
    [MessagePackObject]
    public struct ModifySignatureRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
