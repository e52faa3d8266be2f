/*
 * Plays one background clip at a time on the required AudioSource, caching clips loaded
 * asynchronously by name. GetInstance returns the most recently awakened instance. While enabled,
 * the source follows music volume changes from CustomConfig.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Profiling;


//播放背景音乐，短音乐短音效放Resources下面，使用SoundManager播放
[RequireComponent(typeof(AudioSource))]
public class GameMusic : MonoBehaviour
{
    private string m_CurClipName = "";
    Dictionary<string, AudioClip> m_Clips = new Dictionary<string, AudioClip>();
    public AudioSource m_AudioSource;
    private static GameMusic m_Instance;
    public void Play(string Name)
    {
        // Asking for the current name again does nothing, even after Stop. So replaying the same
        // track requires a different name first.
        if (m_CurClipName == Name)
            return;

        m_CurClipName = Name;

        // Stops the old track at once, so it does not keep playing while the new clip loads.
        m_AudioSource.Stop();

        m_AudioSource.volume = CustomConfig.MusicVolume;

        // Loading may finish later; if Play is called again first, only the clip last asked for
        // is set and played.
        GetClip(Name, (AudioClip c) =>
        {
            if (m_CurClipName != Name)
                return;
            m_AudioSource.clip = c;
            m_AudioSource.Play();
        });
    }

    void GetClip(string ResName, Action<AudioClip> onCompleted)
    {
        AudioClip clip = null;
        // A cached clip calls back synchronously inside Play.
        if (m_Clips.TryGetValue(ResName, out clip))
        {
            if (onCompleted != null)
                onCompleted(clip);
        }
        else
            ResourcePool.GetResourcePool().LoadResourceAsync<AudioClip>(ResName, (AudioClip c) =>
            {
                // A failed load is not cached, so the next request tries again. The callback still
                // receives the null result.
                if (c != null)
                    m_Clips[ResName] = c;

                if (onCompleted != null)
                    onCompleted(c);
            });
    }

    public void Stop()
    {
        m_AudioSource.Stop();
    }

    void Awake()
    {
        // Each Awake overwrites the static instance, so the last one awakened wins.
        m_Instance = this;
        m_AudioSource = GetComponent<AudioSource>();
    }

    public static GameMusic GetInstance()
    {
        return m_Instance;
    }

    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps the static event from
        // calling a disabled or destroyed object.
        CustomConfig.OnMusicVolumeChange += OnMusicVolumeChange;
    }

    void OnDisable()
    {
        CustomConfig.OnMusicVolumeChange -= OnMusicVolumeChange;
    }

    void OnMusicVolumeChange(float Value)
    {
        m_AudioSource.volume = Value;
    }

    void OnDestroy()
    {

    }
}
