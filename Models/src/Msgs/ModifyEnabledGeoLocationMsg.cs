/*
 * Turns geolocation on or off with a single flag. The reply carries only an ErrorCode and does not
 * echo the flag.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.ModifyEnabledGeoLocationReqMsg)]
    [MessagePackObject]
    public struct ModifyEnabledGeoLocationReqMsg
    {
        [Key(0)]
        public bool EnabledGeoLocation;
    }

    [NetMessage((ushort)NetMessageType.ModifyEnabledGeoLocationRspMsg)]
    [MessagePackObject]
    public struct ModifyEnabledGeoLocationRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
