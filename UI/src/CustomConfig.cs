/*
 * Stores player settings in PlayerPrefs and announces changes through static events. Each setter
 * writes the value and then raises its event with the new value. Getters fall back to a default
 * when the key is absent. Geo works differently: it reads the flag from the current player and
 * asks PlayerController to change it. The reply reaches OnModifyEnabledGeoLocation, which raises
 * OnGeoPrivilegeChangedEvent and shows a hint for the result code.
 */
using UnityEngine;
using Common;
using AppCore;
using AppCore.Controllers;

public class CustomConfig : Singleton<CustomConfig>
{
    /// <summary>
    /// PlayerPrefs keys. Renaming one leaves values already saved under the old key unread.
    /// </summary>
    const string SOUND_VOLUME = "SoundVolume";
    const string MUSIC_VOLUME = "MusicVolume";
    const string REALTIME_SHADOW = "RealtimeShadow";
    const string QUALITY_LEVEL = "QUALITY_LEVEL";

    public static event System.Action<float> OnSoundVolumeChange;
    public static event System.Action<float> OnMusicVolumeChange;
    public static event System.Action<bool> OnRealtimeShadowChangedEvent;
    public static event System.Action<int> OnQualityLevelChangedEvent;
    public static event System.Action<bool> OnGeoPrivilegeChangedEvent;

    /// <summary>
    /// Attaches to the PlayerController singleton. Call UnInit to detach so the handler does not
    /// stay registered.
    /// </summary>
    public void Init()
    {
        PlayerController playerController = Singleton<PlayerController>.Instance;
        playerController.OnModifyEnabledGeoLocation += OnModifyEnabledGeoLocation;
    }

    public void UnInit()
    {
        PlayerController playerController = Singleton<PlayerController>.Instance;
        playerController.OnModifyEnabledGeoLocation -= OnModifyEnabledGeoLocation;
    }

    public static int MusicVolume
    {
        get
        {
            // Returns 1 when nothing has been stored yet.
            return PlayerPrefs.GetInt(MUSIC_VOLUME, 1);
        }

        set
        {
            PlayerPrefs.SetInt(MUSIC_VOLUME, value);
            if (OnMusicVolumeChange != null)
            {
                // Listeners get the int as a float. AudioCtrler writes it straight to
                // AudioSource.volume.
                OnMusicVolumeChange((float)value);
            }
        }

    }

    public static int SoundVolume
    {
        get
        {
            return PlayerPrefs.GetInt(SOUND_VOLUME, 1);
        }

        set
        {
            PlayerPrefs.SetInt(SOUND_VOLUME, value);
            if (OnSoundVolumeChange != null)
            {
                OnSoundVolumeChange((float)value);
            }
        }
    }
    
    public static bool RealtimeShadow
    {
        // Stored as 1 or 0. Any other stored int reads as false.
        get { return PlayerPrefs.GetInt(REALTIME_SHADOW, 1) == 1 ? true : false; }
        set
        {
            PlayerPrefs.SetInt(REALTIME_SHADOW, value ? 1 : 0);
            if (OnRealtimeShadowChangedEvent != null)
            {
                OnRealtimeShadowChangedEvent(value);
            }
        }
    }

    public static int QualityLevel
    {
        // With no saved level, this returns Unity's current quality level.
        get { return PlayerPrefs.GetInt(QUALITY_LEVEL, QualitySettings.GetQualityLevel()); }
        set
        {
            PlayerPrefs.SetInt(QUALITY_LEVEL, value);
            if (OnQualityLevelChangedEvent!=null)
            {
                OnQualityLevelChangedEvent(value);
            }
        }
    }

    /// <summary>
    /// 位置分享
    /// </summary>
    public static bool Geo
    {
        get
        {
            return Singleton<PlayerManager>.Instance.MyPlayer.EnabledGeoLocation;
        }

        set
        {
            // Requests the opposite of the current state, whatever value is assigned. The getter
            // reflects the change only after the controller updates the player.
            Singleton<PlayerController>.Instance.ModifyEnabledGeoLocation(!Geo);
        }
    }

    /// <summary>
    /// The event carries the player's flag as read at callback time. The code goes to HintUtility
    /// for display.
    /// </summary>
    void OnModifyEnabledGeoLocation(PlayerController playerController,int code)
    {
        if (OnGeoPrivilegeChangedEvent != null)
        {
            OnGeoPrivilegeChangedEvent(Singleton<PlayerManager>.Instance.MyPlayer.EnabledGeoLocation);
        }
        HintUtility.ShowHintAtErrorCode(code);
    }
}
