/*
 * Keeps the local player's settings as a cached object parsed from the player's stored JSON on
 * first read. Save serializes the cache and submits it through the player controller. The reply
 * handler, added by Init and removed by UnInit, clears the cache when the reply is not OK, so the
 * next read reparses the stored string.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using Newtonsoft.Json;


public class PlayerSettings : Singleton<PlayerSettings>
{
    const string KEY_CompotitionMapUnlocked = "CompotitionMapUnlocked";


    public class Setting
    {
        public bool CompotitionMapUnlocked
        {
            get;
            set;
        }
    }

    Setting _settings = null;
    public Setting Settings
    {
        get
        {
            if(_settings == null)
            {
                _settings = JsonConvert.DeserializeObject<Setting>(Singleton<PlayerManager>.Instance.MyPlayer.Settings);
            }

            return _settings;
        }
    }

    void OnModifySettings(PlayerController playerController, int errorCode)
    {
        if (ErrorCodes.OK != errorCode)
        {
            _settings = null;
        }

        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    public void Init()
    {
        Singleton<PlayerController>.Instance.OnModifySettings += OnModifySettings;
    }


    public void UnInit()
    {
        Singleton<PlayerController>.Instance.OnModifySettings -= OnModifySettings;
    }

    public void Save()
    {
        // Nothing is sent if Settings was never read, or if a failed reply cleared the cache.
        if (_settings != null)
        {
            string json = JsonConvert.SerializeObject(_settings);
            HintUtility.ShowHintAtErrorCode(Singleton<PlayerController>.Instance.ModifySettings(json));
        }
    }
}
