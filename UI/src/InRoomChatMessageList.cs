/*
 * Ties the room list's subscriptions to visibility: Init on enable, UnInit on disable.
 */
using AppCore;
using AppCore.Common;
using Common;
using Models;
using UnityEngine;

public class InRoomChatMessageList : RoomChatChannelMessagesList
{

    private void OnEnable()
    {
        this.Init();
    }

    private void OnDisable()
    {
        this.UnInit();
    }
}
