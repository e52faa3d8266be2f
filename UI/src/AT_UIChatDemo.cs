/*
 * Shows chat messages as compact rows in a capped list. ThumbChatMessageList registers itself with
 * ChatController as a chat type filter in Init and unregisters in UnInit. Each message passed to
 * OnRecvMessage either reuses the oldest row or takes a new ThumbChatMessageItem from the object
 * pool, and that row renders it. RefreshMessage picks a label and a background sprite by chat type
 * and prefixes the sender. ClearMessage returns every row to the pool.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using AppCore;
using Models;

#region ChatList
public class ThumbChatMessageItem : BaseChatMessageItem
{
    public const string RES_NAME = "Views/Items/ThumbChatMessageItem";

    [SerializeField]
    private Image senderBgp;

    [SerializeField]
    private Sprite privateChatSender;

    [SerializeField]
    private Sprite roomChatSender;

    [SerializeField]
    private Sprite worldChatSender;

    [SerializeField]
    private Text chatType;

    [SerializeField]
    private Text message;

    public override void RefreshMessage(ChatMessage msg)
    {
        string type = string.Empty;
        Sprite senderBgpSprite = null;

        // A chat type other than Player, Room or World leaves the label empty and the background
        // sprite null.
        switch (msg.ChatType)
        {
            case ChatType.Player:
                type = Language.ChatTypePrivate;
                senderBgpSprite = privateChatSender;
                break;
            case ChatType.Room:
                type = Language.ChatTypeRoom;
                senderBgpSprite = roomChatSender;
                break;
            case ChatType.World:
                type = Language.ChatTypeWorld;
                senderBgpSprite = worldChatSender;
                break;
        }

        senderBgp.sprite = senderBgpSprite;
        chatType.text = type;

        // The local player is shown as Language.Me, so "hi" sent from the player's own user id
        // renders as the Me text followed by " : hi"; anyone else is shown by nickname.
        var text = string.Format("{0} : {1}", msg.Sender.UserId == PlayerManager.MyUserId ? Language.Me : msg.Sender.NickName, msg.Content);
        //必须替换空格， 防止消息很长的时候，会把字体截去，导致无法显示
        message.text = text.Replace(" ", "\u00A0");
    }
}

public class ThumbChatMessageList : MonoBehaviour, IChatTypeFilter
{
    /// <summary>
    /// Maximum number of rows kept; zero or less means no cap.
    /// </summary>
    [SerializeField]
    private int limits;

    [SerializeField]
    private Transform contentParent;

    [SerializeField]
    private ChatType flags;

    private bool receivedMsg;
    public event System.Action<bool> ReceivedMsgChanged;
    /// <summary>
    /// 是否接收过消息
    /// </summary>
    public bool ReceivedMsg
    {
        get
        {
            return receivedMsg;
        }
        private set
        {
            // The event fires only on a real change, so resetting to false when already false
            // raises nothing.
            if(receivedMsg != value)
            {
                receivedMsg = value;
                ReceivedMsgChanged?.Invoke(value);
            }
        }
    }

    #region IChatTypeFilter
    ChatType IChatTypeFilter.Flag
    {
        get { return flags; }
    }
    #endregion

    #region MonoBehaviour
    public void Init()
    {
        ReceivedMsg = false;
        Singleton<ChatController>.Instance.RegisterChatTypeFilter(this);
    }

    public void UnInit()
    {
        Singleton<ChatController>.Instance.UnregisterChatTypeFilter(this);
        ClearMessage();
        ReceivedMsg = false;
    }
    #endregion


    void IChatTypeFilter.OnRecvMessage(ChatMessage message)
    {
        ReceivedMsg = true;

        BaseChatMessageItem item;

        // With limits 3 and three rows present, the fourth message recycles child 0, the oldest
        // row, and moves it to the end so rows stay oldest first.
        if (limits > 0 && contentParent.childCount >= limits)
        {
            item = contentParent.GetChild(0).GetComponent<BaseChatMessageItem>();
            item.transform.SetAsLastSibling();
        }
        else
        {
            item = AppCore.Common.GameObjectPool.Allocate(ThumbChatMessageItem.RES_NAME).GetComponent<BaseChatMessageItem>();

            item.transform.SetParent(contentParent);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }

        item.RefreshMessage(message);
    }

    public void ClearMessage()
    {
        // Each child is detached before it is freed, so childCount drops on every pass and the
        // loop ends.
        while (contentParent.childCount > 0)
        {
            Transform child = contentParent.GetChild(0);
            child.SetParent(null);
            AppCore.Common.GameObjectPool.Free(child.gameObject);
        }
    }

}
#endregion 
