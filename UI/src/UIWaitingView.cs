/*
 * Holds the waiting view, its spinner item and the static Waiting helper, which shows or hides
 * that view by name. The spinner builds its looping tween on the first enable, then resumes the
 * tween on each later enable and pauses it on disable.
 */
using AppCore.PropsSkills;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIWaitingView : UIBaseView
{
    public static string VIEW_NAME = "PFBWaitingView";
    protected override void Awake()
    {
        base.Awake();
        DoInit();
    }

    protected override void DoInit()
    {
        base.DoInit();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}

public class UIWatiItem : UIBase
{
    Tweener m_Tweener;
    protected override void OnEnable()
    {
        base.OnEnable();
        if (m_Tweener == null)
        {
            transform.localEulerAngles = new Vector3(0, 0, 180);
            // Rotates Z from 180 to 360 degrees over 0.75 s with OutBack easing. A loop count of
            // -1 repeats forever.
            m_Tweener = transform.DOLocalRotate(new Vector3(0, 0, 360), 0.75f, RotateMode.Fast).SetEase(Ease.OutBack).SetLoops(-1);
        }
        else
            m_Tweener.Play();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        m_Tweener.Pause();
    }
}

public static class Waiting
{
    public static void Hide()
    {
        UIViewManager.HidView(UIWaitingView.VIEW_NAME);
    }

    public static void Show()
    {
        UIViewManager.ShowView(UIWaitingView.VIEW_NAME);
    }
}
