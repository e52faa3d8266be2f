/*
 * Login exchange. The request carries platform, account credentials, validation, device, an
 * anti-addiction flag, a sharer id and the OS. The response returns server time, guest and
 * real-name status, age, a token and remaining anti-addiction time.
 */
using BaseTypes;
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.LoginReqMsg)]
    [MessagePackObject]
    public struct LoginReqMsg
    {
        [Key(0)]
        public int PlatformId;

        [Key(1)]
        public string Account;

        [Key(2)]
        public string Password;

        [Key(3)]
        public string Validation;

        [Key(4)]
        public string Device;

        [Key(5)]
        public bool EnabledAntiAddiction;

        [Key(6)]
        public int SharerId;

        [Key(7)]
        public ClientOperatingSystem OperatingSystem;
    }

    [NetMessage((ushort)NetMessageType.LoginRspMsg)]
    [MessagePackObject(keyAsPropertyName: false)]
    public struct LoginRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public long ServerTimestamp;

        [Key(2)]
        public bool IsGuest;

        [Key(3)]
        public string Token;

        [Key(4)]
        public bool IsRealName;

        [Key(5)]
        public int Age;

        [Key(6)]
        public long AntiAddictionRemainingTime;
    }
}
