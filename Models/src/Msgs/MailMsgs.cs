/*
 * Read, take-attachments and remove requests, each naming a mail by MailId. Each response returns
 * an ErrorCode and echoes the MailId, so the reply can be matched to its request.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Mail actions name the mail by id; the mail itself changes through ClientSync on Player.Mails.
    /// </summary>
    [NetMessage((ushort)NetMessageType.ReadMailReqMsg)]
    [MessagePackObject]
    public struct ReadMailReqMsg
    {
        [Key(0)]
        public int MailId;
    }

    [NetMessage((ushort)NetMessageType.ReadMailRspMsg)]
    [MessagePackObject]
    public struct ReadMailRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int MailId;
    }

    [NetMessage((ushort)NetMessageType.TakeMailAttachmentsReqMsg)]
    [MessagePackObject]
    public struct TakeMailAttachmentsReqMsg
    {
        [Key(0)]
        public int MailId;
    }

    [NetMessage((ushort)NetMessageType.TakeMailAttachmentsRspMsg)]
    [MessagePackObject]
    public struct TakeMailAttachmentsRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int MailId;
    }

    /// <summary>
    /// Remove has the same request and response shape as read and take; it differs only in message
    /// id.
    /// </summary>
    [NetMessage((ushort)NetMessageType.RemoveMailReqMsg)]
    [MessagePackObject]
    public struct RemoveMailReqMsg
    {
        [Key(0)]
        public int MailId;
    }

    [NetMessage((ushort)NetMessageType.RemoveMailRspMsg)]
    [MessagePackObject]
    public struct RemoveMailRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int MailId;
    }
}
