/*
 * Writes the division name for an experience value into a Text. SetIsSelf(true) hooks Refresh to
 * the player's observer, and Awake draws the current value when the flag is set.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 段位名称动态显示组件，支持外部修改段数
/// </summary>
public class DivsionLabel : MonoBehaviour
{
    [SerializeField]
    private Text _Label;

    [SerializeField]
    private IntObserver _Observer;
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

    private void Awake()
    {
        // This overrides the serialized _Label, so the Text must be on this object.
        _Label = GetComponent<Text>();
        SetIsSelf(m_bIsSelf);
        if (m_bIsSelf)
        {
            Refresh(Singleton<PlayerManager>.Instance.MyPlayer.DivisionExp);
        }
    }

    #region Unity methods
    /// <summary>
    /// Observation runs whenever the component is enabled, but updates reach Refresh only after
    /// SetIsSelf(true) has added it as a listener.
    /// </summary>
    private void OnEnable()
    {
        _Observer.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
    }
    private void OnDisable()
    {
        _Observer.StopObserve();

    }
    #endregion

    public void Refresh(int Value)
    {
        _Label.text = Singleton<DivisionManager>.Instance.GetItem(Value).Name;
    }
}
