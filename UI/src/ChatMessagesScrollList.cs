/*
 * Shows chat messages as pooled item views under a ScrollRect's content. History is added at the
 * top and new messages at the bottom, and each item's prefab is picked by comparing the sender
 * with the local user. The scroll handlers and ShowNewMessage share one flag that decides whether
 * new messages pull the view to the bottom. Pointer events this component receives are passed on
 * to the ScrollRect.
 */
using System.Collections;
using AppCore;
using AppCore.Common;
using Models;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChatMessagesScrollList : MonoBehaviour,
    IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler
{
    [SerializeField] private string othersItemResPath;

    [SerializeField] private string selfItemResPath;

    /// <summary>
    /// Maximum number of items kept; zero or less means no limit.
    /// </summary>
    [SerializeField] private int msgLimit;

    [SerializeField] private ScrollRect listView;

    /// <summary>
    /// True while the view sits at the bottom, below normalized position 0.01, so incoming messages
    /// keep it there.
    /// </summary>
    private bool autoScrollBottom = true;

    public event System.Action ScrolledToTop;

    public event System.Action ScrolledToBottom;

    public void ShowHistoryMessage(ChatMessage msg)
    {
        var item = AppCore.Common.GameObjectPool
            .Allocate(msg.Sender.UserId == PlayerManager.MyUserId ? selfItemResPath : othersItemResPath)
            .GetComponent<BaseChatMessageItem>();
        item.transform.SetParent(listView.content);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        // As the first sibling, each history item goes above everything already shown, so older
        // messages stack upward.
        item.transform.SetAsFirstSibling();
        item.RefreshMessage(msg);
    }

    public void ShowNewMessage(ChatMessage msg)
    {
        BaseChatMessageItem item;

        // At the limit the oldest item, the first child, is reused as the newest one, so the count
        // stays at msgLimit.
        if (this.msgLimit > 0 && listView.content.childCount >= this.msgLimit)
        {
            item = listView.content.GetChild(0).GetComponent<BaseChatMessageItem>();
            item.transform.SetAsLastSibling();
        }
        else
        {
            item = AppCore.Common.GameObjectPool
                .Allocate(msg.Sender.UserId == PlayerManager.MyUserId ? selfItemResPath : othersItemResPath)
                .GetComponent<BaseChatMessageItem>();
            item.transform.SetParent(listView.content);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }

        item.RefreshMessage(msg);
        // Coroutines cannot start on an inactive GameObject, so auto-scroll is skipped while the
        // list is hidden.
        if (this.gameObject.activeInHierarchy && this.autoScrollBottom)
        {
            StartCoroutine(AutoScroll(0.0f));
        }
    }

    public void ClearMessages()
    {
        while (listView.content.childCount > 0)
        {
            var item = listView.content.GetChild(0);
            // Detaching lowers childCount, which is what lets the loop end.
            item.SetParent(null);
            AppCore.Common.GameObjectPool.Free(item.gameObject);
        }
    }

    private IEnumerator AutoScroll(float target)
    {
        // Waits one frame so the new item is laid out first; position 0 is the bottom of a
        // vertical ScrollRect.
        yield return null;
        listView.verticalNormalizedPosition = target;
    }

    public void ReLayoutAndScrollToBottom()
    {
        // The rebuild makes the content size include recent items before the position is set.
        LayoutRebuilder.ForceRebuildLayoutImmediate(listView.content);
        listView.verticalNormalizedPosition = 0;
    }

    #region ScrollRect interations

    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
        this.listView.OnBeginDrag(eventData);
    }

    void IEndDragHandler.OnEndDrag(PointerEventData eventData)
    {
        this.listView.OnEndDrag(eventData);
        var p = this.listView.verticalNormalizedPosition;
        // Only positions above 0.99 count as the top, and only those below 0.01 as the bottom.
        this.autoScrollBottom = p < 0.01f;
        if (p > 0.99f)
        {
            this.ScrolledToTop?.Invoke();
        }
        if (this.autoScrollBottom)
        {
            this.ScrolledToBottom?.Invoke();
        }
    }

    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        this.listView.OnDrag(eventData);
    }

    void IScrollHandler.OnScroll(PointerEventData eventData)
    {
        this.listView.OnScroll(eventData);
        // Wheel scrolling updates the flag but raises neither edge event.
        this.autoScrollBottom = this.listView.verticalNormalizedPosition < 0.01f; 
    }

    #endregion
}
