/*
 * Password change request that names platform and account, with old and new passwords and an auth
 * code, all as plain string fields. The response returns an ErrorCode and a Password string.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)NetMessageType.ModifyPasswordReqMsg)]
    [MessagePackObject]
    public struct ModifyPasswordReqMsg
    {
        [Key(0)]
        public int PlatformId;

        [Key(1)]
        public string Account;

        [Key(2)]
        public string OldPassword;

        [Key(3)]
        public string NewPassword;

        [Key(4)]
        public string AuthCode;
    }

    [NetMessage((ushort)NetMessageType.ModifyPasswordRspMsg)]
    [MessagePackObject]
    public struct ModifyPasswordRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public string Password;
    }
}
