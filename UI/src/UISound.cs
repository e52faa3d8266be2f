/*
 * Plays interface sounds through one lazily created object's AudioSource, at the volume in
 * CustomConfig.SoundVolume. AddComponent also adds the required AudioSource and runs Awake before
 * it returns, so m_AudioSource is set before the first sound plays.
 */
using UnityEngine;

/// <summary>
/// 界面音效，音量跟随 CustomConfig.SoundVolume
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class UISound : MonoBehaviour
{
    private static UISound m_Instance;
    private AudioSource m_AudioSource;

    public static UISound GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new GameObject("UISound").AddComponent<UISound>();
        }
        return m_Instance;
    }

    void Awake()
    {
        m_AudioSource = GetComponent<AudioSource>();
    }

    public void PlayOneShot(AudioClip clip)
    {
        if (clip != null)
        {
            m_AudioSource.PlayOneShot(clip, CustomConfig.SoundVolume);
        }
    }

    public void PlayOneShot(string resPath)
    {
        // If the load gives null, nothing plays.
        PlayOneShot(ResourcePool.GetResourcePool().LoadResource<AudioClip>(resPath));
    }
}
