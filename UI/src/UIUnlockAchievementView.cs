/*
 * Shows a hint on open and closes itself after closeDelay. A single-shot timer handles the delay,
 * and OnTick unsubscribes from it and destroys it before closing.
 */
using UnityEngine;
using Common;
using AppCore.PropsSkills;

public class UIUnlockAchievementView : UIBaseView
{
    public const string VIEW_NAME = "UIUnlockAchievementView";

    [SerializeField]
    private Transform EffectRoot;
    [Header("毫秒")]
    [SerializeField]
    private int closeDelay;
    [SerializeField]
    private string hint;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        HintUtility.ShowHint(hint);
        var timer = TimerFactory.Instance.Create(global::Common.TimerType.SingleShot, string.Empty, false);
        timer.OnTick += OnTick;
        // closeDelay is passed to the timer unchanged as its interval.
        timer.Interval = closeDelay;
        timer.Active = true;
    }

    private void OnTick(global::Common.ITimer timer)
    {
        timer.OnTick -= OnTick;
        timer.Destroy();
        Close();
    }
}
