/*
 * Chat channel for world messages. It keeps the last SaveRecordsCount messages in arrival order,
 * passes each new one to OnRecvMessage subscribers, and can replay the stored messages to the
 * current subscribers. Sending converts emoji placeholders and hands the text to ChatManager.
 */
using System.Collections.Generic;
using UnityEngine;

using AppCore;
using Models;
using Common;

#region WorldChatChannel
/// <summary>
/// 综合聊天频道
/// </summary>
public class WorldChatChannel : IChatChannel
{
    /// <summary>
    /// 保存历史消息的数量
    /// </summary>
    public const int SaveRecordsCount = 100;

    private List<ChatMessage> historyRecords;

    public event System.Action<ChatMessage> OnRecvMessage;

    public Models.ChatType ReceiverType
    {
        get { return Models.ChatType.World; }
    }

    public IChatChannel Init()
    {
        historyRecords = new List<ChatMessage>();
        return this;
    }

    public void UnInit()
    {
        historyRecords.Clear();
    }

    //消息通知
    public void DoRecvMessage(ChatMessage chatMessage)
    {
        // When 100 messages are stored, the oldest is dropped before the new one is added, so the
        // 101st message leaves messages 2 to 101.
        if (historyRecords.Count >= SaveRecordsCount)
        {
            historyRecords.RemoveAt(0);
        }
        historyRecords.Add(chatMessage);

        OnRecvMessage?.Invoke(chatMessage);
    }

    /// <summary>
    /// 发送消息到频道
    /// </summary>
    public int SendMessage(string msgContent)
    {
        // The code from SendChatToWorld is returned unchanged.
        msgContent = EmojiParse.ParsePlaceholders(msgContent);
        return Singleton<AppCore.ChatManager>.Instance.SendChatToWorld(msgContent);
    }

    /// <summary>
    /// 恢复fifo的消息
    /// </summary>
    public void RecoverMessages()
    {
        // 直接显示
        foreach (var cm in historyRecords)
        {
            OnRecvMessage?.Invoke(cm);
        }
    }
}
#endregion 
