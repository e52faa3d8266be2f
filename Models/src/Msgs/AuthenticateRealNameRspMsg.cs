/*
 * Response message 1184, giving an error code, whether the real name was verified, the age, the
 * remaining anti-addiction time as a long, and a text message.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1184)]
    [MessagePackObject]
    public struct AuthenticateRealNameRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public bool IsRealName;

        [Key(2)]
        public int Age;

        [Key(3)]
        public long AntiAddictionRemainingTime;

        [Key(4)]
        public string Message;
    }
}
