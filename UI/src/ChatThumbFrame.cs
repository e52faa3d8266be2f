/*
 * Clickable chat preview that opens the chat view and shows a hint object while its message list
 * reports no received message.
 */
using UnityEngine;

public class ChatThumbFrame : MonoBehaviour {
    [SerializeField]
    private bool        openPrevious;

    [SerializeField]
    private UIChatView.ChatViewType    chatType;

    [SerializeField]
    private ThumbChatMessageList messageList;
    
    [SerializeField]
    private GameObject  hint;
    
    private void OnEnable()
    {
        messageList.Init();
        // The hint is synced to the current state before subscribing, so it is correct from the
        // first frame and not only after the next change.
        ReceivedMsgChanged(messageList.ReceivedMsg);
        messageList.ReceivedMsgChanged += ReceivedMsgChanged;
    }

    private void OnDisable()
    {
        messageList.ReceivedMsgChanged -= ReceivedMsgChanged;
        messageList.UnInit();
    }

    public void OnClick()
    {
        UIChatView chatView = (UIChatView)UIViewManager.ShowView(UIChatView.VIEW_NAME, null, null);

        // When openPrevious is set, the view keeps whatever type it last showed, and the
        // serialized chatType is ignored.
        if (!openPrevious)
        {
            chatView.SetType(chatType);
        }
    }

    private void ReceivedMsgChanged(bool receivedMsg)
    {
        hint.SetActive(!receivedMsg);
    }
}
