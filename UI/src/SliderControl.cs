/*
 * Snaps a horizontal scroll view to evenly spaced pages, with page i at scrollbar value
 * i/(m_PageCount−1). Releasing the pointer picks the page whose window holds the current value,
 * and OnButtonClick picks a page by index. Update then eases the scrollbar there and, on arrival,
 * snaps exactly, raises m_OnPageChanged if the page changed and turns on the matching toggle.
 * OnPointerDown halts the easing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SliderControl : MonoBehaviour
{
    [System.Serializable]
    public class OnPageChanged : UnityEvent<int> { }
    public OnPageChanged m_OnPageChanged;
    public Scrollbar m_Scrollbar;        //水平滑动条
    public ScrollRect m_ScrollRect;

    public int m_PageCount;              //滑动界面的数量
    public ToggleGroup m_ToggleGroup;


    private float mTargetValue;
    private bool mNeedMove;             //是否需要移动

    const float MOVE_SPEED = 1;//移动速度
    const float SMOOTH_TIME = 0.2f;
    float mMoveSpeed;
    float m_ScrollbarValueLast;

    public void OnPointerDown()
    {
        mNeedMove = false;
    }
    private void OnEnable()
    {
        OnButtonClick(m_LastIndex);
        m_ScrollbarValueLast = m_Scrollbar.value;
    }
    public float m_MinSlider;//最小拖动停止间隔

    public void OnPointerUp()
    {
        
        // m_PageCount must be at least 2, since one page makes the spacing infinite. With 5 pages
        // the spacing is 0.25, and a release at 0.6 falls in page 2's window (0.375, 0.625), so
        // the target becomes 0.5.
        float pageValue = 1 / ((float)m_PageCount - 1);
        float value = m_Scrollbar.value;
        for (int i = 0; i < m_PageCount; i++)
        {
            float leftMax = i * pageValue - pageValue / 2;
            float rightMax = i * pageValue + pageValue / 2;

            // Both bounds are exclusive, so a value exactly on a boundary matches no page and the
            // previous target is kept.
            if (value < rightMax && value > leftMax)
            {
                mTargetValue = i * pageValue;
            }
        }
        mNeedMove = true;
        // Resets SmoothDamp's velocity so the ease starts from rest.
        mMoveSpeed = 0;
    }

    int m_LastIndex;
    public void OnButtonClick(int value)
    {
        float pageValue = 1 / ((float)m_PageCount - 1);
        mTargetValue = value * pageValue;
        if (mTargetValue > 1)
        {
            mTargetValue = 1;
        }
        mNeedMove = true;
        
    }

    void Update()
    {
        if (mNeedMove)
        {
            if (Mathf.Abs(m_Scrollbar.value - mTargetValue) < 0.01f)  //缓动到目标差值时，停止并重置值
            {
                m_Scrollbar.value = mTargetValue;
                mNeedMove = false;
                float pageValue = 1f / (m_PageCount - 1);
                var pageIndex = Mathf.RoundToInt(mTargetValue / pageValue);
                if (m_LastIndex != pageIndex)
                {
                    Debug.Log("Stop:" + pageIndex);
                    m_OnPageChanged.Invoke(pageIndex);
                }
                m_LastIndex = pageIndex;
                if (m_ToggleGroup)
                {
                    // Expects one Toggle child per page, in page order.
                    m_ToggleGroup.transform.GetChild(pageIndex).GetComponent<Toggle>().isOn = true;
                    return;
                }
            }

            m_Scrollbar.value = Mathf.SmoothDamp(m_Scrollbar.value, mTargetValue, ref mMoveSpeed, SMOOTH_TIME); //平滑移动
        }
    }
}
