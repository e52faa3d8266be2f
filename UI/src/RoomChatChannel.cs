/*
 * Room chat channel with no stored history: received messages are only raised again through
 * OnRecvMessage. Sent text passes through EmojiParse.ParsePlaceholders, goes to the room through
 * ChatManager, and the result code is returned.
 */
using System;
using AppCore;
using AppCore.Common;
using Common;
using Models;
using UnityEngine;

public class RoomChatChannel : IChatChannel
{
    public event Action<ChatMessage> OnRecvMessage;

    public ChatType ReceiverType => ChatType.Room;

    public IChatChannel Init()
    {
        return this;
    }

    public void UnInit()
    {
    }

    public void DoRecvMessage(ChatMessage chatMessage)
    {
        this.OnRecvMessage?.Invoke(chatMessage);
    }

    public int SendMessage(string msgContent)
    {
        msgContent = EmojiParse.ParsePlaceholders(msgContent);
        return ChatManager.Instance.SendToRoom(msgContent);
    }

    public void RecoverMessages()
    {
    }
}
