/*
 * World message list: Init subscribes ShowNewMessage to the world channel and replays its stored
 * messages, and UnInit unsubscribes when the channel is still returned.
 */
using AppCore;
using Common;
using UnityEngine;


#region WorldChatChannelMessagesList
/// <summary>
/// 世界聊天滑动列表
/// </summary>
public class WorldChatChannelMessagesList : ChatMessagesScrollList
{
    public void Init()
    {
        var chatChannel = Singleton<ChatController>.Instance.GetChatChannel(Models.ChatType.World);
        // The list subscribes before RecoverMessages so that the replayed messages also reach it.
        chatChannel.OnRecvMessage += ShowNewMessage;
        chatChannel.RecoverMessages();
    }

    public void UnInit()
    {
        var chatChannel = Singleton<ChatController>.Instance.GetChatChannel(Models.ChatType.World);
        if (chatChannel != null)
        {
            chatChannel.OnRecvMessage -= ShowNewMessage;
        }
    }
}
#endregion 
