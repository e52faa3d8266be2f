/*
 * Changes the head icon, which is given as a string with no format set by this struct. The reply
 * holds only an ErrorCode.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.ModifyHeadIconReqMsg)]
    [MessagePackObject]
    public struct ModifyHeadIconReqMsg
    {
        [Key(0)]
        public string HeadIcon;
    }

    [NetMessage((ushort)NetMessageType.ModifyHeadIconRspMsg)]
    [MessagePackObject]
    public struct ModifyHeadIconRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
