/*
 * Fills one chat row from a message: the sender's nickname, sex icon and head icon, and the
 * message text.
 */
using UnityEngine;
using UnityEngine.UI;
using Models;

public class ChatMessageItem : BaseChatMessageItem 
{
    [SerializeField]
    private PlayerHeadIcon playerHeadIcon;

    [SerializeField]
    private PlayerSexIcon sex;

    [SerializeField]
    private Text nickname;

    [SerializeField]
    private Text messsage;

    public override void RefreshMessage(ChatMessage msg)
    {
        nickname.text = msg.Sender.NickName;
        sex.Sex = msg.Sender.Sex;
        playerHeadIcon.SetPlayerHeadIcon(msg.Sender.UserId, msg.Sender.HeadIcon, true);
        // Regular spaces become non-breaking U+00A0 spaces, so the Text component does not wrap
        // lines at them.
        messsage.text = msg.Content.Replace(" ", "\u00A0");
    }
}
