using System;
using Models;

/// <summary>
/// 一种 ChatType 的聊天频道
/// </summary>
public interface IChatChannel
{
    ChatType ReceiverType { get; }

    event Action<ChatMessage> OnRecvMessage;

    IChatChannel Init();

    void UnInit();

    void DoRecvMessage(ChatMessage chatMessage);

    /// <summary>
    /// Returns an error code, 0 when sent.
    /// </summary>
    int SendMessage(string msgContent);

    void RecoverMessages();
}

/// <summary>
/// Receives every message whose ChatType has a bit in Flag.
/// </summary>
public interface IChatTypeFilter
{
    ChatType Flag { get; }

    void OnRecvMessage(ChatMessage message);
}
