/*
 * Reflects the local player's sex in a Toggle, which is on for Male. When m_bIsSelf is set, the
 * observer drives the toggle, and Awake and OnEnable push the current value so it is right before
 * any change event arrives.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class SexToggle : MonoBehaviour
{
    [SerializeField] Toggle m_Toggle;
    [SerializeField] SexObserver _Observer;

    public bool m_bIsSelf = false;

    public void SetIsSelf(bool bSelf)
    {
        m_bIsSelf = bSelf;
        if (m_bIsSelf)
        {
            _Observer.Events.AddListener(Refresh);
            _Observer.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
        }
        else
        {
            _Observer.Events.RemoveListener(Refresh);
        }
    }

    public void Refresh(Sex S)
    {
        // Female and any other value turn the toggle off.
        m_Toggle.isOn = S == Sex.Male;
    }

    // Use this for initialization
    void Awake()
    {
        m_Toggle = GetComponent<Toggle>();
        SetIsSelf(m_bIsSelf);
        if (m_bIsSelf)
        {
            Refresh(Singleton<PlayerManager>.Instance.MyPlayer.Sex);
        }
    }

    void OnEnable()
    {
        // A toggle not marked as self never observes, so it keeps whatever state is set on it.
        if (m_bIsSelf)
        {
            Refresh(Singleton<PlayerManager>.Instance.MyPlayer.Sex);
            _Observer.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
        }
    }

    void OnDisable()
    {
        if (m_bIsSelf)
        {
            _Observer.StopObserve();
        }
    }
}
