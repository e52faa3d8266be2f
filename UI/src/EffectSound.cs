/*
 * Plays short sounds through one AudioSource and looping sounds through child players cloned from
 * a prefab, one per resource path. Loops are reference-counted so that nested start and stop calls
 * pair up. Every source follows CustomConfig.SoundVolume, both through its change event and when
 * the application regains focus.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 音效播放接口（以短促的声音为主）
/// </summary>
public class EffectSound : MonoBehaviour
{
    public AudioSource m_AudioSource;
    public GameObject m_LoopAudioPlayer;
    /// <summary>
    /// Holds one loop player per resource path. Entries stay after stopping, so a later start
    /// reuses the same source.
    /// </summary>
    private Dictionary<string, AudioSource> m_LoopPlayerDic;
    /// <summary>
    /// Counts the outstanding LoopPlayer calls per path, and StopLoopPlayer decrements it. Playback
    /// starts only at a count of 1 and stops only at 0.
    /// </summary>
    private Dictionary<string, int> m_ReferenceCount;
    // Use this for initialization
    void Awake()
    {
        m_LoopPlayerDic = new Dictionary<string, AudioSource>();
        m_ReferenceCount = new Dictionary<string, int>();
    }
    /// <summary>
    /// InSTance tHIs onject with no-glooop font
    /// </summary>
    public void Init()
    {
        // Reuses an AudioSource on this object or adds one, giving it linear falloff that reaches
        // silence at 40 units.
        m_AudioSource = GetComponent(typeof(AudioSource)) as AudioSource;
        if (m_AudioSource == null)
        {
            m_AudioSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
        }
        m_AudioSource.rolloffMode = AudioRolloffMode.Linear;
        m_AudioSource.maxDistance = 40f;
    }

    /// <summary>
    /// 播放声音
    /// </summary>
    public void Play(string Res)
    {
        if (Res.Length == 0)
            return;

        m_AudioSource.volume = CustomConfig.SoundVolume;       //这行得写否则声音全关      

        // When the pool returns null, the path is logged and no sound is played.
        Object _LoadObj = ResourcePool.GetResourcePool().LoadResource(Res, typeof(AudioClip));
        AudioClip _AudioClip = null;
        if (_LoadObj != null)
            _AudioClip = (AudioClip)_LoadObj;
        else
        {
            Debug.LogError("SoundRes is Null：" + Res);
        }

        if (_AudioClip != null)
            m_AudioSource.PlayOneShot(_AudioClip, CustomConfig.SoundVolume);
    }

    /// <summary>
    /// 循环播放
    /// </summary>
    /// <param name="Res"></param>
    public void LoopPlayer(string Res)
    {
        if (Res.Length == 0)
            return;
       
        Object _loadObj = ResourcePool.GetResourcePool().LoadResource(Res, typeof(AudioClip));
        AudioClip _AudioClip = null;
        if (_loadObj != null)
            _AudioClip = (AudioClip)_loadObj;
        else
        {
            Debug.LogError("SoundRes is Null：" + Res);
            return;
        }
        AudioSource _currentAudioSource;
        // For example, the first call for a path creates the player with count 1 and plays it, and
        // a second call raises the count to 2 and returns. Two StopLoopPlayer calls bring it back
        // to 0 and stop it. The next call raises it to 1 and falls through to play again on the
        // same source.
        if (m_LoopPlayerDic.ContainsKey(Res))
        {
            _currentAudioSource = m_LoopPlayerDic[Res];
            var referenceCount = ++m_ReferenceCount[Res];

            //只有在开始创建的时候会产生音效，引用数大于1(包括递归)的时候都无视它
            if (referenceCount > 1)
                return;
        }
        else
        {
            if (m_LoopAudioPlayer == null)
                return;

            GameObject audioPlayer = GameObject.Instantiate(m_LoopAudioPlayer);
            AudioSource audioSource = audioPlayer.GetComponent<AudioSource>();
            if (audioSource != null)
            {
                audioSource.rolloffMode = AudioRolloffMode.Linear;
                audioSource.maxDistance = 100.0f;
            }

            //使其为音效播放器的子物体
            audioPlayer.transform.parent = this.transform;
            // The player is parented at zero offset, so the looping sound comes from this object's
            // position.
            audioPlayer.transform.localPosition = Vector3.zero;
            audioPlayer.transform.localRotation = Quaternion.Euler(0, 0, 0);

            _currentAudioSource = audioPlayer.GetComponent(typeof(AudioSource)) as AudioSource;
            if (_currentAudioSource == null)
            {
                return;
            }
            // Volume is set here because a fresh clone carries the prefab's volume rather than the
            // current setting.
            _currentAudioSource.loop = true;
            _currentAudioSource.volume = CustomConfig.SoundVolume;
            m_LoopPlayerDic.Add(Res, _currentAudioSource);
            m_ReferenceCount.Add(Res, 1);
        }


        if (_AudioClip != null)
        {
            _currentAudioSource.clip = _AudioClip;
            _currentAudioSource.Play();
        }
    }

    /// <summary>
    /// 关闭循环播放
    /// </summary>
    public void StopLoopPlayer(string Res)
    {
        if (!m_LoopPlayerDic.ContainsKey(Res))
            return;

        // The source stops only when the count returns to exactly zero; unknown paths are ignored.
        var referenceCount = --m_ReferenceCount[Res];
        if (referenceCount != 0)
            return;

        AudioSource _audioSource = m_LoopPlayerDic[Res];
        if (_audioSource != null)
            _audioSource.Stop();
    }
    void LoopAudioPlayerVolume(float Value)
    {
        // The values are copied into a list before the loop, which walks every registered loop
        // player, stopped ones included.
        var values = new List<AudioSource>(m_LoopPlayerDic.Values);
        for (int j = 0; j < values.Count; j++)
            values[j].volume = Value;
    }

    /// <summary>
    /// 【程序协调项】：音量发生改变时从广播系统接收到参数
    /// </summary>
    /// <param name="Value"></param>
    void OnSoundVolumeChange(float Value)
    {
        // When m_AudioSource is unset, the loop players are not updated either.
        if (m_AudioSource != null)
        {
            m_AudioSource.volume = Value;
            LoopAudioPlayerVolume(Value);
        }
    }

    /// <summary>
    /// 【Windows特有接口】：程序失去、重新获得焦点时通知EffectSound（为避免使用C#线程相关的功能而使用此方式，否则在MainLoop中形成死循环）
    /// </summary>
    /// <param name="focusStatus"></param>
    private void OnApplicationFocus(bool focusStatus)
    {
        if (!Application.isEditor)//Editor状态下音量必须得是Editor预设值才行，否则会导致声音无法改变的问题
        {
            if (focusStatus)		//程序聚焦时候
            {
                var _volume = CustomConfig.SoundVolume;
                m_AudioSource.volume = _volume;
                LoopAudioPlayerVolume(_volume);
            }
        }
    }

    private void OnEnable()
    {
        // The handler is subscribed on enable and removed in OnDisable, OnApplicationQuit and
        // OnDestroy. Removing an absent handler from a C# event has no effect, so the repeated
        // removals do nothing extra.
        CustomConfig.OnSoundVolumeChange += OnSoundVolumeChange;
 
        if (!Application.isEditor)//Editor状态下音量必须得是Editor预设值才行，否则会导致声音无法改变的问题
        {
            // Unlike the event handler, this path has no null check, so m_AudioSource must be
            // assigned before the component is enabled in a build. Awake has already created the
            // dictionary by this point.
            float _volume = CustomConfig.SoundVolume;
            m_AudioSource.volume = _volume;
            LoopAudioPlayerVolume(_volume);
        }
    }

    private void OnDisable()
    {
        CustomConfig.OnSoundVolumeChange -= OnSoundVolumeChange;
    }

    private void OnApplicationQuit()
    {
        CustomConfig.OnSoundVolumeChange -= OnSoundVolumeChange;
    }

    private void OnDestroy()
    {
        CustomConfig.OnSoundVolumeChange -= OnSoundVolumeChange;
    }
}
