/*
 * Response message 1005, carrying an error code, the account name, and whether the account is a
 * guest.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1005)]
    [MessagePackObject]
    public struct BindMobileRspMsg
    {
        [Key(0)]
        public int ErrorCode;
        [Key(1)]
        public string Account;
        [Key(2)]
        public bool IsGuest;
    }
}
