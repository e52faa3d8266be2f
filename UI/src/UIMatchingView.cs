/*
 * Shows the matching screen while a fight match search runs: the round's members, the mode name, a
 * member count and an elapsed counter. DoOpenStart subscribes four FightMatchManager events and
 * starts a repeating timer. DoCloseStart destroys the timer, hides the help view and unsubscribes
 * the same four handlers, so open and close must pair. A cancel click asks the manager to stop and
 * shows a waiting indicator until a stop reply arrives. A success or stop notice closes the view,
 * and a round change redraws it.
 */
using AppCore;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using DG.Tweening;
using Common;
using Models;
using System;

public class UIMatchingView : UIBaseView
{
    public const string VIEW_NAME = "UIMatchingView";
    public UIMatchingMember[] m_Members;
    public string[] m_ModeName;
    public Text m_labCount;
    public Text m_labModeName;
    public Text m_labTimeCount;
    public int m_TimerInterval;
    ITimer m_Timer;
    int m_TimeCount;
    public void OnClickHelp()
    {
        UIViewManager.ShowView(UIHelpView.VIEW_NAME);
    }
    public void RefreshView()
    {
        FightMatchManager FMM = Singleton<FightMatchManager>.Instance;
        // m_ModeName is indexed by the GameMode enum's integer value, so it needs one entry per
        // mode, in enum order.
        m_labModeName.text = m_ModeName[(int)FMM.Round.Map.GameMode];
        int TotalMemberCount = FMM.Round.TotalMemberCount;
        for (int i = 0; i < m_Members.Length; i++)
        {
            // Slots beyond the current member count are hidden; with 5 slots and 3 members, slots
            // 0 to 2 stay visible.
            Misc.SetActive(m_Members[i].gameObject, i < TotalMemberCount);
        }
        int Index = 0;
        // Members are written into slots in the order Foreach visits them, starting at slot 0.
        FMM.Round.Foreach((member) =>
        {
            m_Members[Index].Refresh(member, FMM.Round.Map.GameMode);
            Index++;
            return true;
        });

        // Shows the current count over the round's maximum, for example "3/8".
        m_labCount.text = string.Format("{0}/{1}", TotalMemberCount.ToString(), FMM.Round.MaxTotalMemberCount.ToString());
    }
    public void OnClickCancel()
    {
        int code = Singleton<FightMatchManager>.Instance.StopMatch();
        HintUtility.ShowHintAtErrorCode(code);
        // The waiting indicator is shown only when the stop request was accepted; OnStopMatch or
        // OnNotifyStopMatch hides it again.
        if (code == ErrorCodes.OK)
            Waiting.Show();
    }
    protected override void DoOpenStart()
    {
        Singleton<FightMatchManager>.Instance.OnStopMatch += OnStopMatch;
        Singleton<FightMatchManager>.Instance.OnNotifyStopMatch += OnNotifyStopMatch;
        Singleton<FightMatchManager>.Instance.OnNotifyRoundChanged += OnNotifyRoundChanged;
        Singleton<FightMatchManager>.Instance.OnNotifyMatchSuccess += OnNotifyMatchSuccess;
        // The timer created here is destroyed in DoCloseStart; each tick calls OnTick once per
        // m_TimerInterval.
        m_Timer = TimerFactory.Instance.Create(TimerType.AddUpdate, "");
        m_Timer.Interval = m_TimerInterval;
        m_Timer.OnTick = OnTick;
        m_Timer.Active = true;
        m_TimeCount = 0;
        // The label reads 1 before any tick, and the first tick raises m_TimeCount from 0 to 1, so
        // it still reads 1 until the second tick.
        m_labTimeCount.text = "1";
        base.DoOpenStart();
    }
    public override void Display()
    {
        base.Display();
        RefreshView();
    }
    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
    }
    void OnTick(ITimer obj)
    {
        m_TimeCount++;
        m_labTimeCount.text = m_TimeCount.ToString();
    }
    void OnNotifyMatchSuccess(FightMatchManager obj)
    {
        Close();
    }
    void OnNotifyRoundChanged(FightMatchManager obj)
    {
        RefreshView();
    }
    void OnNotifyStopMatch(FightMatchManager arg1)
    {
        Waiting.Hide();
        Close();
    }
    protected override void DoCloseStart()
    {
        // This runs before the unsubscriptions, so no handler here can touch the destroyed timer
        // through a later event.
        m_Timer.Destroy();
        UIViewManager.HidView(UIHelpView.VIEW_NAME);
        Singleton<FightMatchManager>.Instance.OnStopMatch -= OnStopMatch;
        Singleton<FightMatchManager>.Instance.OnNotifyStopMatch -= OnNotifyStopMatch;
        Singleton<FightMatchManager>.Instance.OnNotifyRoundChanged -= OnNotifyRoundChanged;
        Singleton<FightMatchManager>.Instance.OnNotifyMatchSuccess -= OnNotifyMatchSuccess;
        base.DoCloseStart();
    }
    void OnStopMatch(FightMatchManager arg1, int Code)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
    }
}
