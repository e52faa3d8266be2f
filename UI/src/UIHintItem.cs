/*
 * A single hint label that animates in, stays for m_DisplayTime seconds, then animates out. Show
 * fades the text in from alpha 0, moves it to EndLocalY and shrinks it from 1.75 to 1; Update
 * counts the time down and calls Hid once it reaches zero. The fade and vertical-move tweens are
 * kept in fields, so a new one first kills a playing one. Static events report the start and end
 * of each show and hide, so one view can manage many items.
 */
using System;
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;
using UnityEngine.UI;

public class UIHintItem : GameBehaviour
{
    private Tweener _tweenerMove = null;
    private Tweener _tweener;
    /// <summary>
    /// Target y of the latest vertical move; DoMoveDown subtracts from this target, so stacked
    /// moves add up.
    /// </summary>
    private float _endValue;
    private bool isStartCoroutine = false;
    /// <summary>
    /// Seconds left before Update starts hiding; reset by Show.
    /// </summary>
    private float _currentTime;
    [SerializeField] protected float m_DisplayTime = 3f;

    [SerializeField] protected Text m_TextUI;
    [SerializeField] protected RectTransform rectTransform;
    [SerializeField] protected float EndLocalY = -180f;

    public bool IsShowing { get; protected set; }
    public bool IsHiding { get; protected set; }
    /// <summary>
    /// Ignored while a show fade is running. The item starts at y -40, scale 1.75 and alpha 0.
    /// </summary>
    public UIHintItem Show(string text, float duration = 0.45f)
    {
        if (IsShowing)
        {
            return this;
        }
        m_TextUI.text = text;
        m_TextUI.color = new Color(1, 1, 1, 0);
        rectTransform.anchoredPosition = new Vector3(0, -40f, 0);
        rectTransform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
        gameObject.SetActive(true);
        _currentTime = m_DisplayTime;
        // The show flags and events are tied to the fade tween only, not to the move or scale
        // tweens.
        DoFade(1f, duration).SetEase(Ease.OutCubic).OnStart(DoShowStart).OnComplete(() => DoShowComplete());
        DOLocalMoveY(EndLocalY, duration).SetEase(Ease.OutCubic);
        transform.DOScale(new Vector3(1f, 1f, 1f), duration).SetEase(Ease.OutCubic);

        return this;
    }

    /// <summary>
    /// Ignored while hiding, so Update's calls every frame after the timer runs out don't restart
    /// the hide. The item drops 140 below its current y, for example from -180 to -320, and shrinks
    /// to 0.25.
    /// </summary>
    public UIHintItem Hid(float duration = 0.45f)
    {
        if (IsHiding)
        {
            return this;
        }

        DoFade(0f, duration).SetEase(Ease.InCubic).OnStart(DoHidStart).OnComplete(() => DoHidComplete());
        DOLocalMoveY(rectTransform.anchoredPosition.y - 140f, duration).SetEase(Ease.InCubic);
        rectTransform.DOScale(new Vector3(0.25f, 0.25f, 0.25f), duration).SetEase(Ease.InCubic);
        return this;
    }

    //tweener透明度
    public Tweener DoFade(float endValue, float duration)
    {
        if (_tweener != null && _tweener.IsPlaying())
        {
            // Kill(false) stops the old fade where it is, without jumping to its end value.
            _tweener.Kill(false);
        }
        _tweener = m_TextUI.DOFade(endValue, duration);
        return _tweener;
    }

    /// <summary>
    /// Lowers the last target, not the current position: a target of -180 and an endValue of 88
    /// give -268, and a second call gives -356.
    /// </summary>
    public Tween DoMoveDown(float endValue, float duration)
    {
        _endValue -= endValue;
        return DOLocalMoveY(_endValue, duration);
    }

    //tweenerMove垂直位置
    public Tweener DOLocalMoveY(float endValue, float duration)
    {
        if (_tweenerMove != null && _tweenerMove.IsPlaying())
        {
            _tweenerMove.Kill(false);
        }
        _endValue = endValue;
        _tweenerMove = rectTransform.DOAnchorPosY(endValue, duration, false);
        return _tweenerMove;
    }

    // 显示开始
    public static event Action<UIHintItem> OnShowStart;
    private static void ShowStart(UIHintItem item)
    {
        if (OnShowStart != null)
        {
            OnShowStart(item);
        }
    }
    // 显示结束
    public static event Action<UIHintItem> OnShowComplete;
    private static void ShowComplete(UIHintItem item)
    {
        if (OnShowComplete != null)
        {
            OnShowComplete(item);
        }
    }
    // 隐藏开始
    public static event Action<UIHintItem> OnHidStart;
    private static void HidStart(UIHintItem item)
    {
        if (OnHidStart != null)
        {
            OnHidStart(item);
        }
    }
    // 隐藏结束
    public static event Action<UIHintItem> OnHidComplete;
    private static void HidComplete(UIHintItem item)
    {
        if (OnHidComplete != null)
        {
            OnHidComplete(item);
        }
    }
    // 显示开始
    protected virtual void DoShowStart()
    {
        IsShowing = true;
        IsHiding = false;
        ShowStart(this);
    }
    // 显示结束
    protected virtual void DoShowComplete()
    {
        IsShowing = false;
        IsHiding = false;
        ShowComplete(this);

    }
    // 隐藏开始
    protected virtual void DoHidStart()
    {

        // Full opacity and scale are forced here, so a hide that cuts into a show still fades from
        // the fully shown look.
        m_TextUI.color = new Color(1, 1, 1, 1);
        rectTransform.localScale = new Vector3(1, 1, 1);
        IsHiding = true;
        IsShowing = false;
        HidStart(this);
    }
    // 隐藏结束
    protected virtual void DoHidComplete()
    {
        IsHiding = false;
        IsShowing = false;
        // Position is reset before HidComplete listeners run, which includes the view that returns
        // the item to its pool.
        rectTransform.anchoredPosition = new Vector2(0, 80);
        HidComplete(this);
    }
    public void Update()
    {
        if (_currentTime <= 0f)
        {
            Hid();
            return;
        }
        _currentTime -= Time.deltaTime;
    }
}
