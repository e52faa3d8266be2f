/*
 * Binds four slide checkboxes to CustomConfig values in both directions. While the view is open,
 * it listens to CustomConfig change events and updates each box with no animation and no
 * notification, so these updates never write back to the config. The public On...Change handlers
 * write the config when the user flips a box. Volumes are written as 1 or 0, and quality as 5 or
 * 0.
 */
using UnityEngine.UI;
using UnityEngine;
using AppCore;

public class UISettingView : UIBaseView
{
    public static string VIEW_NAME = "UISettingView";

    public Slider m_sliMusic;
    public Slider m_sliSound;
    public Toggle m_shadowBtn;

    [SerializeField]
    private Dropdown _qualitySetting;

    [Space]
    [SerializeField]
    private SlideCheckbox sound;
    [SerializeField]
    private SlideCheckbox music;
    [SerializeField]
    private SlideCheckbox quality;
    [SerializeField]
    private SlideCheckbox geo;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        // When the view opens, sound and music show as on only if the value is exactly 1, but the
        // change events treat 0.9 or more as on. For example, a volume of 0.95 shows off on open
        // but on after a change event.
        sound.SetIsOnWithNoAnimaNoNotify(CustomConfig.SoundVolume == 1);
        music.SetIsOnWithNoAnimaNoNotify(CustomConfig.MusicVolume == 1);
        quality.SetIsOnWithNoAnimaNoNotify((CustomConfig.QualityLevel > 0));
        geo.SetIsOnWithNoAnimaNoNotify(CustomConfig.Geo);
        CustomConfig.OnSoundVolumeChange += CustomConfig_OnSoundVolumeChange;
        CustomConfig.OnMusicVolumeChange += CustomConfig_OnMusicVolumeChange;
        CustomConfig.OnQualityLevelChangedEvent += CustomConfig_OnQualityLevelChangedEvent;
        CustomConfig.OnGeoPrivilegeChangedEvent += CustomConfig_OnGeoPrivilegeChangedEvent;
    }

    protected override void DoCloseComplete()
    {
        // Unsubscribing at close complete rather than close start means config changes made during
        // the close still update the boxes.
        CustomConfig.OnSoundVolumeChange -= CustomConfig_OnSoundVolumeChange;
        CustomConfig.OnMusicVolumeChange -= CustomConfig_OnMusicVolumeChange;
        CustomConfig.OnQualityLevelChangedEvent -= CustomConfig_OnQualityLevelChangedEvent;
        CustomConfig.OnGeoPrivilegeChangedEvent -= CustomConfig_OnGeoPrivilegeChangedEvent;
        base.DoCloseComplete();
    }

    private void CustomConfig_OnGeoPrivilegeChangedEvent(bool value)
    {
        geo.SetIsOnWithNoAnimaNoNotify(value);
    }

    private void CustomConfig_OnQualityLevelChangedEvent(int value)
    {
        quality.SetIsOnWithNoAnimaNoNotify((value > 0));
    }

    private void CustomConfig_OnMusicVolumeChange(float value)
    {
        music.SetIsOnWithNoAnimaNoNotify(value >= 0.9f);
    }

    private void CustomConfig_OnSoundVolumeChange(float value)
    {
        sound.SetIsOnWithNoAnimaNoNotify(value >= 0.9f);
    }

    public void OnMusicValueChange(bool isOn)
    {
        CustomConfig.MusicVolume = isOn ? 1 : 0;
    }

    public void OnSoundValueChange(bool isOn)
    {
        CustomConfig.SoundVolume = isOn ? 1 : 0;
    }

    public void OnQualityChange(bool isOn)
    {
        // Switching quality on writes level 5, and any level above 0 shows the box as on.
        CustomConfig.QualityLevel = isOn ? 5 : 0;
    }

    public void OnGeoChange(bool isOn)
    {
        CustomConfig.Geo = isOn;
    }

    public void OnClickAdvice()
    {
        UIViewManager.ShowView("UIAdviceView");
    }

    public void OnClickReprotBug()
    {
        UIViewManager.ShowView("UIBugReportView");
    }

    public void OnClickQuit()
    {
        Application.Quit();
    }
}
