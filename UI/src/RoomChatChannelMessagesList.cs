/*
 * Room message list that shows each message the room channel raises and clears itself when the
 * local player leaves the room. Init and UnInit must be called in pairs, or the handlers get
 * attached twice.
 */
using AppCore;
using AppCore.Common;
using Common;
using Models;
using UnityEngine;

public class RoomChatChannelMessagesList : ChatMessagesScrollList
{
    public void Init()
    {
        var chatChannel = ChatController.Instance.GetChatChannel(ChatType.Room);
        chatChannel.OnRecvMessage += this.ShowNewMessage;

        RoomManager.Instance.OnLeaveRoom += this.OnLeaveRoom;
        RoomManager.Instance.OnNotifyBeforeLeaveRoom += this.OnNotifyBeforeLeaveRoom;
    }

    public void UnInit()
    {
        RoomManager.Instance.OnLeaveRoom -= this.OnLeaveRoom;
        RoomManager.Instance.OnNotifyBeforeLeaveRoom -= this.OnNotifyBeforeLeaveRoom;

        var chatChannel = ChatController.Instance.GetChatChannel(ChatType.Room);
        // Guards against GetChatChannel returning null at teardown.
        if (chatChannel != null)
        {
            chatChannel.OnRecvMessage -= this.ShowNewMessage;
        }
    }

    private void OnLeaveRoom(RoomManager manager, int code)
    {
        if (code == ErrorCodes.OK)
        {
            // Clears only when leaving succeeded.
            this.ClearMessages();
        }
    }

    private void OnNotifyBeforeLeaveRoom(RoomManager manager, RoomMember member, bool kickedOut)
    {
        // Clears only when the departing member is the local player, whether kicked out or not.
        if (member.UserId == PlayerManager.MyUserId)
        {
            this.ClearMessages();
        }
    }
}
