/*
 * Routes each message raised by ChatManager to the single channel registered for its ChatType,
 * then to every filter whose flag mask overlaps that type. Init must run before any registration,
 * because it creates the dictionary and list and subscribes to OnReceiveMessage. UnInit
 * unsubscribes, calls UnInit on every channel and empties both collections. ActiveChannel stores
 * the looked-up channel as ActivedChannel, which is null when none is registered.
 */
using System.Collections.Generic;
using AppCore;
using Models;
using UnityEngine;

public class ChatController : Common.Singleton<ChatController> 
{
    private Dictionary<ChatType, IChatChannel> _channels;
    private List<IChatTypeFilter> chatTypeFilters;

    public IChatChannel ActivedChannel { get; internal set; }

    public void Init()
    {
        // Keys compare with == and hash to their int value.
        _channels = new Dictionary<ChatType, IChatChannel>(new ChatTypeEqualityComparer());
        chatTypeFilters = new List<IChatTypeFilter>();
        Common.Singleton<ChatManager>.Instance.OnReceiveMessage += OnReceiveMessage;
    }

    public void UnInit()
    {
        Common.Singleton<ChatManager>.Instance.OnReceiveMessage -= OnReceiveMessage;
        foreach (var pair in _channels)
        {
            pair.Value.UnInit();
        }
        _channels.Clear();
        chatTypeFilters.Clear();
    }

    public void RegisterChannelReceiver(IChatChannel channelReceiver)
    {
        // The first channel registered for a type wins, and later ones for the same type are
        // ignored without notice.
        if (!_channels.ContainsKey(channelReceiver.ReceiverType))
        {
            _channels.Add(channelReceiver.ReceiverType, channelReceiver);
        }
    }

    public void RegisterChatTypeFilter(IChatTypeFilter filter)
    {
        chatTypeFilters.Add(filter);
    }

    public void UnregisterChatTypeFilter(IChatTypeFilter filter)
    {
        chatTypeFilters.Remove(filter);
    }

    public IChatChannel GetChatChannel(ChatType chatType)
    {
        IChatChannel chatChannel;
        if (_channels.TryGetValue(chatType, out chatChannel))
        {
            return chatChannel;
        }

        Debug.LogWarningFormat("{0} Not Exist Channel Receiver", chatType);
        return null;
    }

    public IChatChannel ActiveChannel(ChatType chatType)
    {
        IChatChannel chatChannel = GetChatChannel(chatType);
        // This is set even when the lookup fails, so an unknown type clears the active channel to
        // null.
        ActivedChannel = chatChannel;
        return chatChannel;
    }
    
    private void OnReceiveMessage(ChatManager chatManager, ChatMessage message)
    {
        IChatChannel chatChannel;
        if (_channels.TryGetValue(message.ChatType, out chatChannel))
        {
            chatChannel.DoRecvMessage(message);
        }
        else
        {
            Debug.LogWarningFormat("{0} Not Exist Channel Receiver", message.ChatType);
        }

        // Filters run whether or not a channel matched the message.
        foreach (var filter in chatTypeFilters)
        {
            // ChatType is treated as bit flags here. For example, a filter with Flag 0b0110
            // receives types 0b0010 and 0b0100, but not 0b0001.
            if ((filter.Flag & message.ChatType) != 0)
            {
                filter.OnRecvMessage(message);
            }
        }
    }

    private class ChatTypeEqualityComparer : IEqualityComparer<ChatType>
    {
        public bool Equals(ChatType x, ChatType y)
        {
            return x == y;
        }

        public int GetHashCode(ChatType obj)
        {
            return (int) obj;
        }
    }
}
