/*
 * Request message 1183, submitting a name and an ID card number for real-name verification.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1183)]
    [MessagePackObject]
    public struct AuthenticateRealNameReqMsg
    {
        [Key(0)]
        public string Name;

        [Key(1)]
        public string IdCard;
    }
}
