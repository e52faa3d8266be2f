/*
 * Keeps a speaker toggle and its label in step with GVoice. Toggle changes call OpenSpeaker or
 * CloseSpeaker. The m_OnSpeakOpen event, which this script subscribes to in Start and unsubscribes
 * from in OnDestroy, and a state read in OnEnable push GVoice's state back into the toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class GVoiceSpeaker : MonoBehaviour
{
    public Toggle m_togSpeaker;
    public bool m_bAutoOn = true;
    [SerializeField]
    private Text _textUI;

    public void OnSpeakerOpen(bool bOpen)
    {
        m_togSpeaker.isOn = bOpen;
        if (null != _textUI)
        {
            _textUI.text = bOpen ? "关闭声音" : "打开声音";
        }
    }
    public void OnValueChange()
    {
        if (m_togSpeaker.isOn)
        {
            GVoice.GetInstance().OpenSpeaker();
        }
        else
        {
            GVoice.GetInstance().CloseSpeaker();
        }
    }

    private void OnEnable()
    {
        // Re-syncs on each enable, because speaker changes made while this object was inactive may
        // have been missed.
        OnSpeakerOpen(GVoice.GetInstance().IsSpeakerOpened());
    }

    void Start()
    {
        
        GVoice.GetInstance().m_OnSpeakOpen += OnSpeakerOpen;//注册扬声器开启/关闭事件
    }

    void OnDestroy()
    {
        GVoice.GetInstance().m_OnSpeakOpen -= OnSpeakerOpen;//删除扬声器开启/关闭事件
    }
}
