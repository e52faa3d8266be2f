/*
 * Base types for views. UIBase caches its RectTransform. UIBaseView runs the open sequence in this
 * order: DoInit on the first open only, DoOpenStart, the caller's onStart, the tween, then
 * DoOpenComplete, onComplete and OnOpenComplete. Closing mirrors this and ends by deactivating the
 * view and telling UIViewManager. UIBasePoolView adds a stack of reusable item clones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public delegate void TweenedAction();

/// <summary>
/// 动画开始时通知子节点播放方向
/// </summary>
public interface ITweenedStart
{
    void OnStartPlay(bool forward);
}

/// <summary>
/// 动画结束时通知子节点播放方向
/// </summary>
public interface ITweeComplete
{
    void OnCompletePlay(bool forward);
}

public class UIBase : MonoBehaviour
{
    private RectTransform _rectTransform;

    public RectTransform rectTransform
    {
        get
        {
            // Fetched on first use and then kept; Unity's null comparison makes it fetch again if
            // the component has been destroyed.
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }
            return _rectTransform;
        }
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }
}

/// <summary>
/// 界面基类: Open/Close play the view's UITweenedCtrler when it has one; DoInit runs once before the
/// first open.
/// </summary>
public class UIBaseView : UIBase
{
    /// <summary>
    /// Raised after every completed open or close, following the hooks and the per-call callback.
    /// </summary>
    public Action<UIBaseView> OnOpenComplete;
    public Action<UIBaseView> OnCloseComplete;

    private bool _isInited;

    protected virtual void Awake()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    protected virtual void DoInit()
    {
        _isInited = true;
    }

    protected virtual void DoOpenStart()
    {
    }

    protected virtual void DoOpenComplete()
    {
    }

    protected virtual void DoCloseStart()
    {
    }

    protected virtual void DoCloseComplete()
    {
    }

    public virtual void Display()
    {
    }

    public virtual void Refresh()
    {
    }

    public bool IsActive()
    {
        return gameObject.activeSelf;
    }

    public void Open(TweenedAction onStart = null, TweenedAction onComplete = null)
    {
        // Activated first, so DoInit and DoOpenStart see the view's children as active.
        Misc.SetActive(gameObject, true);
        if (!_isInited)
        {
            DoInit();
            // Not every override calls base.DoInit (UILobbyView, UISetHeadIconView).
            _isInited = true;
        }
        DoOpenStart();
        onStart?.Invoke();
        // Without a UITweenedCtrler the open completes immediately, inside this call.
        var tweened = GetComponent<UITweenedCtrler>();
        if (tweened != null)
        {
            tweened.Play(true, null, () => OpenComplete(onComplete));
        }
        else
        {
            OpenComplete(onComplete);
        }
    }

    public void Close(TweenedAction onStart = null, TweenedAction onComplete = null)
    {
        DoCloseStart();
        onStart?.Invoke();
        var tweened = GetComponent<UITweenedCtrler>();
        // A view that is not active in the hierarchy skips the tween and completes at once.
        if (tweened != null && gameObject.activeInHierarchy)
        {
            tweened.Play(false, null, () => CloseComplete(onComplete));
        }
        else
        {
            CloseComplete(onComplete);
        }
    }

    private void OpenComplete(TweenedAction onComplete)
    {
        DoOpenComplete();
        onComplete?.Invoke();
        OnOpenComplete?.Invoke(this);
    }

    private void CloseComplete(TweenedAction onComplete)
    {
        // Taken before DoCloseComplete, which may detach handlers that must still hear this close.
        var closeComplete = OnCloseComplete;
        // Deactivated before DoCloseComplete and the callbacks run, so they all see the view
        // already hidden.
        Misc.SetActive(gameObject, false);
        DoCloseComplete();
        onComplete?.Invoke();
        closeComplete?.Invoke(this);
        // UIViewManager learns of the close last, after every callback has run.
        UIViewManager.OnViewClosed(this);
    }
}

/// <summary>
/// 带子项对象池的界面: items are clones of _item, made under its parent.
/// </summary>
public class UIBasePoolView<T> : UIBaseView where T : Component
{
    [SerializeField]
    private T _item;

    /// <summary>
    /// Items handed out and not yet returned, in the order they were taken.
    /// </summary>
    protected List<T> DisplayItems = new List<T>();

    private readonly Stack<T> _pool = new Stack<T>();

    protected override void OnEnable()
    {
        base.OnEnable();
        // The template only serves to be copied.
        Misc.SetActive(_item.gameObject, false);
    }

    public T GetPoolObj()
    {
        // Reuses the most recently returned item, or clones the template under the template's own
        // parent.
        T obj = _pool.Count > 0 ? _pool.Pop() : Instantiate(_item, _item.transform.parent);
        DisplayItems.Add(obj);
        Misc.SetActive(obj.gameObject, true);
        return obj;
    }

    public void ReturnPoolObj(T obj)
    {
        DisplayItems.Remove(obj);
        Misc.SetActive(obj.gameObject, false);
        _pool.Push(obj);
    }

    public void CleanPool()
    {
        // Destroys only pooled items; items still listed in DisplayItems are left alone.
        while (_pool.Count > 0)
        {
            Destroy(_pool.Pop().gameObject);
        }
    }
}
