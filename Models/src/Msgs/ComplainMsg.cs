/*
 * Request and response for a complaint against a target id, with a ComplainReason and a remark.
 * The response echoes TargetId and Reason beside ErrorCode, so a reply can be matched to its
 * request.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.ComplainReqMsg)]
    [MessagePackObject]
    public struct ComplainReqMsg
    {
        [Key(0)]
        public int TargetId;

        [Key(1)]
        public ComplainReason Reason;

        [Key(2)]
        public string Remark;
    }

    [NetMessage((ushort)NetMessageType.ComplainRspMsg)]
    [MessagePackObject]
    public struct ComplainRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int TargetId;

        [Key(2)]
        public ComplainReason Reason;
    }
}
