/*
 * Swaps a Toggle's visuals: the target graphic shows while the toggle is off, and the check
 * graphic and optional effect show while it is on. Start applies the initial state. The handler is
 * attached on enable and detached on disable. The Toggle is looked up lazily and cached, so
 * OnEnable, which runs before Start, can already use it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ToggleEx : MonoBehaviour
{
	private Toggle T;
    public GameObject m_Effect;

	Toggle getToggle()
	{
		if (T == null)
		{
			T = GetComponent<Toggle>();
		}

		return T;
	}

	public void Awake()
	{
    }

	public void OnValueChange(bool bValue)
	{
		getToggle().targetGraphic.gameObject.SetActive(!bValue);

		if (getToggle().graphic != null)
		{
			getToggle().graphic.gameObject.SetActive(bValue);
		}

        if (m_Effect != null)
        {
            m_Effect.gameObject.SetActive(bValue);
        }
    }

	public void Start()
	{
		getToggle().targetGraphic.gameObject.SetActive(!getToggle().isOn);

		if (getToggle().graphic != null)
		{
			getToggle().graphic.gameObject.SetActive(getToggle().isOn);
		}

        if (m_Effect != null)
        {
            m_Effect.gameObject.SetActive(getToggle().isOn);
        }
    }

	void OnEnable()
	{
		getToggle().onValueChanged.AddListener(OnValueChange);
	}

	void OnDisable()
	{
		getToggle().onValueChanged.RemoveListener(OnValueChange);
	}
}
