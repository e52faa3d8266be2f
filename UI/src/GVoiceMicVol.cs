/*
 * Links a toggle and a slider to the voice microphone. The toggle opens or closes the mic through
 * GVoice, and the slider shows the mic level every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GVoiceMicVol : MonoBehaviour
{
    public Slider m_sbVol;
    public Toggle m_togVol;
    float m_maxValue = 15000f;
    public void OnValueChange()
    {
        if (GVoice.GetInstance() == null)
        {
            return;
        }
        if (m_togVol != null && m_togVol.isOn)
        {
            GVoice.GetInstance().OpenMic();
        }
        else
        {
            GVoice.GetInstance().CloseMic();
        }
        // The slider's maximum of 15000 is applied only here, so it keeps its inspector value
        // until the toggle first changes.
        m_sbVol.maxValue = m_maxValue;
    }

    void OnDisable()
    {
        if (m_togVol != null)
        {
            m_togVol.isOn = false;
        }
    }

    void Update()
    {
        m_sbVol.value = GVoice.GetInstance().GetMicLevel();
    }
}
