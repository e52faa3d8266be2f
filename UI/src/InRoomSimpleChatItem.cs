/*
 * One-line room chat entry in the form "name : text", with Language.Me shown for the local user.
 */
using System;
using AppCore.Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class InRoomSimpleChatItem : BaseChatMessageItem
{
    [SerializeField]
    private Text text;

    public override void RefreshMessage(ChatMessage msg)
    {
        var content = string.Format("{0} : {1}", msg.Sender.UserId == AppCore.PlayerManager.MyUserId ? Language.Me : msg.Sender.NickName, msg.Content);
        // Non-breaking spaces stop the Text component from wrapping at those spaces.
        this.text.text = content.Replace(" ", "\u00A0");
    }
}
