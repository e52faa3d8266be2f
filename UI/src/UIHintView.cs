/*
 * Shows HintUtility texts as a stack of pooled UIHintItem entries, queuing texts once MaxTimes
 * items are on screen and showing them as older items start hiding.
 */
using System.Collections.Generic;
using AppCore;
using Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIHintView : UIBasePoolView<UIHintItem>
{
    private int count = 0;

    public int MaxTimes = 3;

    [SerializeField]
    private List<string> _hintQueue = new List<string>();

    protected override void Awake()
    {
        HintUtility.OnShowHint += OnShowHint;
        // Starting a hide frees a slot, which lets the next queued text show while the old item is
        // still fading out.
        UIHintItem.OnHidStart += DisplayQueueItem;
        UIHintItem.OnHidComplete += ReturnPoolObj;
    }

    protected override void OnDestroy()
    {
        HintUtility.OnShowHint -= OnShowHint;
        UIHintItem.OnHidStart -= DisplayQueueItem;
        UIHintItem.OnHidComplete -= ReturnPoolObj;
    }

    protected void DisplayQueueItem(UIHintItem item)
    {
        if (DisplayItems.Contains(item))
        {
            DisplayItems.Remove(item);
        }

        if (_hintQueue.Count > 0)
        {
            string text = _hintQueue[0];
            _hintQueue.RemoveAt(0);
            OnShowHint(text);
        }
    }

    private void OnShowHint(string text)
    {
        gameObject.SetActive(true);
        // At the limit (3 by default), the text is queued and the oldest item is told to hide; its
        // hide start then calls DisplayQueueItem.
        if (DisplayItems.Count > MaxTimes - 1)
        {
            _hintQueue.Add(text);
            DisplayItems[0].Hid();
            return;
        }
       
        // Each visible item shifts 88 further down, so the new item takes the top slot.
        for (int i = 0; i < DisplayItems.Count; i++)
        {
            DisplayItems[i].DoMoveDown(88, 0.45f);
            
        }
        UIHintItem obj = GetPoolObj();
        obj.name = count++ + "";
        if (obj != null)
        {
            obj.Show(text, 0.45f);
        }
    }
}
