/*
 * MessagePack request and response structs for account registration, SMS codes, token refresh and
 * mobile rebinding. Each struct's NetMessage attribute ties it to an id, which NetMessageManager
 * maps back to the type when a package arrives. Key numbers fix each field's position on the wire,
 * so renumbering a field breaks compatibility with the other side. Every response carries an int
 * ErrorCode at key 0.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Creates an account; on success the client logs in with the same account and password.
    /// </summary>
    [NetMessage((ushort)NetMessageType.RegistReqMsg)]
    [MessagePackObject]
    public struct RegistReqMsg
    {
        /// <summary>
        /// Keys are positional indexes in the MessagePack array, so a new field takes the next free
        /// key.
        /// </summary>
        [Key(0)]
        public int PlatformId;

        [Key(1)]
        public string Account;

        [Key(2)]
        public string Password;

        [Key(3)]
        public string AuthCode;

        [Key(4)]
        public string Device;

        [Key(5)]
        public int SharerId;
    }

    [NetMessage((ushort)NetMessageType.RegistRspMsg)]
    [MessagePackObject]
    public struct RegistRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }

    /// <summary>
    /// Asks for an SMS code sent to the given mobile.
    /// </summary>
    [NetMessage((ushort)NetMessageType.SendSmsAuthCodeReqMsg)]
    [MessagePackObject]
    public struct SendSmsAuthCodeReqMsg
    {
        [Key(0)]
        public string NationCode;

        [Key(1)]
        public string Mobile;
    }

    [NetMessage((ushort)NetMessageType.SendSmsAuthCodeRspMsg)]
    [MessagePackObject]
    public struct SendSmsAuthCodeRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        /// <summary>
        /// Seconds the code stays valid.
        /// </summary>
        [Key(1)]
        public int ValidityTime;
    }

    /// <summary>
    /// Carries the same fields as SendSmsAuthCodeReqMsg but has its own message id, so handlers for
    /// the two are registered and dispatched separately.
    /// </summary>
    [NetMessage((ushort)NetMessageType.RelaySendSmsAuthCodeReqMsg)]
    [MessagePackObject]
    public struct RelaySendSmsAuthCodeReqMsg
    {
        [Key(0)]
        public string NationCode;

        [Key(1)]
        public string Mobile;
    }

    [NetMessage((ushort)NetMessageType.RelaySendSmsAuthCodeRspMsg)]
    [MessagePackObject]
    public struct RelaySendSmsAuthCodeRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        /// <summary>
        /// Mirrors the field layout of SendSmsAuthCodeRspMsg.
        /// </summary>
        [Key(1)]
        public int ValidityTime;
    }

    /// <summary>
    /// Has no fields; the message id alone forms the request.
    /// </summary>
    [NetMessage((ushort)NetMessageType.UpdateTokenReqMsg)]
    [MessagePackObject]
    public struct UpdateTokenReqMsg
    {
    }

    [NetMessage((ushort)NetMessageType.UpdateTokenRspMsg)]
    [MessagePackObject]
    public struct UpdateTokenRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public string Token;
    }

    /// <summary>
    /// Moves an account to another mobile number.
    /// </summary>
    [NetMessage((ushort)NetMessageType.RebindMobileReqMsg)]
    [MessagePackObject]
    public struct RebindMobileReqMsg
    {
        [Key(0)]
        public string NationCode;

        [Key(1)]
        public string Mobile;

        [Key(2)]
        public string Password;

        [Key(3)]
        public string AuthCode;
    }

    [NetMessage((ushort)NetMessageType.RebindMobileRspMsg)]
    [MessagePackObject]
    public struct RebindMobileRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public string Account;
    }
}
