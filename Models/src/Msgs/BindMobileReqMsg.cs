/*
 * Request message 1004, asking to bind a mobile number given with its nation code, together with a
 * password and the AuthCode.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1004)]
    [MessagePackObject]
    public struct BindMobileReqMsg
    {
        [Key(0)]
        public string NationCode;
        [Key(1)]
        public string Mobile;
        [Key(2)]
        public string Password;
        [Key(3)]
        public string AuthCode;//短信验证码
    }
}
