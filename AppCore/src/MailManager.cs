/*
 * Sends delete, read and take-attachment requests for a mail by ID, and reports each server
 * response through a callback that carries only its error code. It keeps no mail state of its own.
 * Start registers the three response handlers and Stop removes them, so the callbacks fire only
 * between those calls.
 */
using Common;
using Models.Msgs;
using Network;
using System;

namespace AppCore
{
    // 邮件管理器(邮件本身通过ClientSync同步到Player.Mails)
    public class MailManager : Singleton<MailManager>
    {
        // 删除邮件应答事件
        public Action<MailManager, int> OnDeleteMail { get; set; }
        // 阅读邮件应答事件
        public Action<MailManager, int> OnReadMail { get; set; }
        // 领取邮件附件应答事件
        public Action<MailManager, int> OnTakeMailAttachments { get; set; }

        public void Start()
        {
            NetClientServiceManager.Instance.RegisterHandler<RemoveMailRspMsg>(HandleRemoveMailRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<ReadMailRspMsg>(HandleReadMailRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<TakeMailAttachmentsRspMsg>(HandleTakeMailAttachmentsRspMsg);
        }
        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<RemoveMailRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ReadMailRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<TakeMailAttachmentsRspMsg>();
        }

        // 删除邮件
        public int DeleteMail(int mailId)
        {
            // Deletion uses the RemoveMail request and response pair, so its outcome arrives
            // through OnDeleteMail.
            var req = new RemoveMailReqMsg();
            req.MailId = mailId;
            return Send(ref req);
        }
        // 阅读邮件
        public int ReadMail(int mailId)
        {
            var req = new ReadMailReqMsg();
            req.MailId = mailId;
            return Send(ref req);
        }
        // 领取邮件附件
        public int TakeMailAttachments(int mailId)
        {
            var req = new TakeMailAttachmentsReqMsg();
            req.MailId = mailId;
            return Send(ref req);
        }

        /// <summary>
        /// Works like FriendManager's Send: OK means only that the message was handed to the
        /// network, not that the server accepted it.
        /// </summary>
        private static int Send<TMsg>(ref TMsg req) where TMsg : struct
        {
            if(!NetClientServiceManager.Instance.Send(ref req))
                return ErrorCodes.NetworkError;
            else
                return ErrorCodes.OK;
        }

        /// <summary>
        /// Only ErrorCode is read from the response. The mail ID is not passed on, so a callback
        /// cannot tell which mail it concerns.
        /// </summary>
        private void HandleRemoveMailRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<RemoveMailRspMsg>();
            OnDeleteMail?.Invoke(this, msg.ErrorCode);
        }
        private void HandleReadMailRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ReadMailRspMsg>();
            OnReadMail?.Invoke(this, msg.ErrorCode);
        }
        private void HandleTakeMailAttachmentsRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<TakeMailAttachmentsRspMsg>();
            OnTakeMailAttachments?.Invoke(this, msg.ErrorCode);
        }
    }
}
