/*
 * Fills a row of star sliders from a division experience value looked up through DivisionManager.
 * When flagged as the player's own, it also redraws on each change the observer reports.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 段位星星进度显示组件，支持外部修改段位经验
/// </summary>
public class DivisionStar : MonoBehaviour
{
    #region Inspector
    [Tooltip("当前段位的星星数")]
    [SerializeField]
    private Slider[] currentDivisionStarsSlider;
    [SerializeField]
    private IntObserver _Observer;

    public bool m_bIsSelf = false;

    private void Awake()
    {
        // Awake applies the serialized flag and then draws the current experience at once, instead
        // of waiting for the first change event.
        SetIsSelf(m_bIsSelf);
        
        if (m_bIsSelf)
        {
            Refresh(Singleton<PlayerManager>.Instance.MyPlayer.DivisionExp);
        }
    }

    /// <summary>
    /// Stars before the item's DivisionStar index are full, the star at that index shows progress
    /// past ThresholdExp, and later stars are empty. For example, DivisionStar 2, ThresholdExp 300,
    /// UpExp 100 and an experience of 350 give 100/100, 100/100, 50/100, then 0 for the rest.
    /// </summary>
    public void Refresh(int divisionExp)
    {
        var divisionItem = Singleton<DivisionManager>.Instance.GetItem(divisionExp);


        var curExp = divisionExp - divisionItem.ThresholdExp;
        var maxValue = divisionItem.UpExp;

        for (int i = 0; i < currentDivisionStarsSlider.Length; i++)
        {
            var slider = currentDivisionStarsSlider[i];
            if (i < divisionItem.DivisionStar)
            {
                slider.maxValue = maxValue;
                slider.value = maxValue;
            }
            else if (i == divisionItem.DivisionStar)
            {
                slider.maxValue = maxValue;
                slider.value = curExp;
            }
            else
            {
                slider.maxValue = maxValue;
                slider.value = 0;
            }
        }
    }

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
    #endregion
    #region Unity methods
    private void OnEnable()
    {
        _Observer.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
    }

    private void OnDisable()
    {
        _Observer.StopObserve();

    }
    #endregion
}
