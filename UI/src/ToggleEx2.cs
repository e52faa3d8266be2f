/*
 * A variant in which the target graphic shows while the toggle is on, the check graphic is always
 * active and the optional effect follows isOn. The listener is attached in Start and removed only
 * in OnDestroy, so it stays registered while the component is disabled. RequireComponent keeps a
 * Toggle on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Toggle))]
public class ToggleEx2 : MonoBehaviour
{
    [SerializeField] private GameObject m_Effect;
    private Toggle T;

    private Toggle GetToggle()
    {
        if (T == null)
        {
            T = GetComponent<Toggle>();
        }
        return T;
    }

    public void Start()
    {
        /// 设定初始化样式
        GetToggle().targetGraphic.gameObject.SetActive(GetToggle().isOn);
        if (GetToggle().graphic != null)
        {
            GetToggle().graphic.gameObject.SetActive(true);
        }

        /// 添加监听
        GetToggle().onValueChanged.AddListener(OnValueChange);

        /// 设定初始化状态特效
        if (m_Effect != null)
        {
            m_Effect.gameObject.SetActive(GetToggle().isOn);
        }
    }


    private void OnDestroy()
    {
        GetToggle().onValueChanged.RemoveListener(OnValueChange);
    }


    private void OnValueChange(bool bValue)
    {
        GetToggle().targetGraphic.gameObject.SetActive(bValue);

        if (GetToggle().graphic != null)
        {
            GetToggle().graphic.gameObject.SetActive(true);
        }

        if (m_Effect != null)
        {
            m_Effect.gameObject.SetActive(bValue);
        }
    }
}
