/*
 * Sets the Text colour from the nearest Toggle on this object or its parents, using the check
 * colour when it is on and the uncheck colour when it is off. Start subscribes and then applies
 * the current state once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleText : MonoBehaviour
{
    public Color m_CheckColor;
    public Color m_UncheckColor;

    Text m_Text;
    Toggle m_Toggle;

    // Use this for initialization
    void Start()
    {
        m_Text = GetComponent<Text>();
        m_Toggle = GetComponentInParent<Toggle>();
        m_Toggle.onValueChanged.AddListener(OnToggleChange);

        OnToggleChange(m_Toggle.isOn);
    }

    public void OnToggleChange(bool bValue)
    {
        if (bValue)
        {
            m_Text.color = m_CheckColor;
        }
        else
        {
            m_Text.color = m_UncheckColor;
        }
    }


    private void OnDestroy()
    {
    }
}
