/*
 * Wraps the required AudioSource on this object for one-off playback. Init runs lazily from both
 * Play overloads, and on first use it configures the source and subscribes it to volume changes.
 */
using UnityEngine;

/// <summary>
/// 统一处理音效，单声源，音效文件替换
/// </summary>
[RequireComponent(typeof(AudioSource))]
[AddComponentMenu("Audio")]
public class EffectSoundSource : MonoBehaviour
{
    [SerializeField]
    private AudioSource _audioSource;

    private void OnDestroy()
    {
        CustomConfig.OnSoundVolumeChange -= OnSoundVolumeChange;//此脚本还未挂载时，删除会产生警告
    }

    /// <summary>
    /// 【程序协调项】：音量发生改变时从广播系统接收到参数
    /// </summary>
    private void OnSoundVolumeChange(float volume)
    {
        _audioSource.volume = volume;
    }
    #region public method
    /// <summary>
    /// InSTance tHIs onject with no-glooop font
    /// </summary>
    public void Init()
    {
        // Setup and the volume subscription happen only while the field is null, so repeated Play
        // calls don't subscribe twice.
        if (_audioSource == null)
        {
            _audioSource = GetComponent<AudioSource>();
            _audioSource.playOnAwake = false;
            _audioSource.loop = false;
            _audioSource.volume = CustomConfig.SoundVolume;
            CustomConfig.OnSoundVolumeChange += OnSoundVolumeChange;
        }
    }

    public void Play()
    {
        Init();
        _audioSource.Play();
    }
    /// <summary>
    /// 播放声音
    /// </summary>
    public void Play(AudioClip clip)
    {
        Init();
        // The given clip replaces the source's current one and playback restarts.
        _audioSource.clip = clip;
        _audioSource.Play();
    }
    #endregion
}
