/*
 * Sends private, room and world chat through NetClientServiceManager and reports incoming messages
 * and send failures through events. Incoming messages from any sender whose id is a key in
 * BlockManager.Blocks are dropped before listeners see them. Start registers both handlers, and
 * Stop removes them.
 */
using Common;
using Models;
using Models.Msgs;
using Network;
using System;

namespace AppCore
{
    // 聊天管理器
    public class ChatManager : Singleton<ChatManager>
    {
        // 收到聊天消息事件
        public Action<ChatManager, ChatMessage> OnReceiveMessage { get; set; }
        // 发送聊天消息失败事件
        public Action<ChatManager, int> OnSendFail { get; set; }

        public void Start()
        {
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<ReceiveChatMessageMsg>(HandleReceiveChatMessageMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<SendChatFailMsg>(HandleSendChatFailMsg);
        }
        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<ReceiveChatMessageMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<SendChatFailMsg>();
        }
        // 发送单聊消息
        public int SendToPlayer(int receiverId, string content)
        {
            var req = new SendChatToPlayerMsg();
            req.ReceiverId = receiverId;
            req.Content = content;

            if(!Singleton<NetClientServiceManager>.Instance.Send(ref req))
                return ErrorCodes.NetworkError;
            else
                return ErrorCodes.OK;
        }
        // 发送房间聊天消息
        public int SendToRoom(string content)
        {
            var req = new SendChatToRoomMsg();
            req.Content = content;

            if(!Singleton<NetClientServiceManager>.Instance.Send(ref req))
                return ErrorCodes.NetworkError;
            else
                return ErrorCodes.OK;
        }
        // 发送世界聊天消息
        public int SendChatToWorld(string content)
        {
            var req = new SendChatToWorldMsg();
            req.Content = content;

            if(!Singleton<NetClientServiceManager>.Instance.Send(ref req))
                return ErrorCodes.NetworkError;
            else
                return ErrorCodes.OK;
        }

        private void HandleReceiveChatMessageMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ReceiveChatMessageMsg>();
            // Sender.UserId is looked up among the block targets, so a message from a blocked
            // sender raises no event and is silently discarded.
            if(!Singleton<BlockManager>.Instance.Blocks.ContainsKey(msg.Message.Sender.UserId))
                OnReceiveMessage?.Invoke(this, msg.Message);
        }
        private void HandleSendChatFailMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<SendChatFailMsg>();
            // The failure message carries only an error code, so listeners cannot tell which send
            // it refers to.
            OnSendFail?.Invoke(this, msg.ErrorCode);
        }
    }
}
