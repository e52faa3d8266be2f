/*
 * Sends the settings as one opaque string whose format this struct does not define. The reply
 * holds only an ErrorCode.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.ModifySettingsReqMsg)]
    [MessagePackObject]
    public struct ModifySettingsReqMsg
    {
        [Key(0)]
        public string Settings;
    }

    [NetMessage((ushort)NetMessageType.ModifySettingsRspMsg)]
    [MessagePackObject]
    public struct ModifySettingsRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
