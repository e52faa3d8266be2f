/*
 * Keeps this object's AudioSource volume in step with CustomConfig.SoundVolume. Awake subscribes
 * to the change event and OnDestroy unsubscribes, so a destroyed object is not called back. Start
 * and OnEnable apply the stored value, and the handler applies later changes.
 */
using UnityEngine;

public class AudioCtrler : MonoBehaviour {

    private AudioSource m_AudioSouce;
	// Use this for initialization
	void Start () {
        m_AudioSouce =  GetComponent<AudioSource>();

        if (m_AudioSouce != null)
        {
            // The stored setting is an int and is cast to the float volume.
            m_AudioSouce.volume = (float)CustomConfig.SoundVolume;
        }
        else
        {
            Debug.LogError("AudioSouce is Null:" + name);
        }
    }

    void OnEnable()
    {
        m_AudioSouce = GetComponent<AudioSource>();
        if (m_AudioSouce != null)
        {
            m_AudioSouce.volume = (float)CustomConfig.SoundVolume ;
        }
    }

    public void Awake()
    {
        // The subscription is made in Awake, so it stays in place while the object is disabled and
        // changes still reach it.
        CustomConfig.OnSoundVolumeChange += onSoundVolumeChange;
    }

    public void OnDestroy()
    {
        CustomConfig.OnSoundVolumeChange -= onSoundVolumeChange;
    }

    public void onSoundVolumeChange(float Value)
    {
        // The handler can run before Start has cached the source, so it looks the source up on
        // demand.
        if (m_AudioSouce == null)
            {
                m_AudioSouce = GetComponent<AudioSource>();
            }
        if (m_AudioSouce != null)
        {
            m_AudioSouce.volume = Value;
        }
    }
}
