/*
 * Drives a level label and an experience slider from two observers on the local player. Both
 * observers start together on enable and stop together on disable.
 */
using AppCore;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class PlayerLevelInfo : MonoBehaviour
{
    [SerializeField] Text _levelLabel;
    [SerializeField] IntObserver _levelObserver;

    [SerializeField] Slider _expBar;
    [SerializeField] IntObserver _expObserver;

    void Awake()
    {
        _levelObserver.Events.AddListener((level =>
        {
            // A level of 12 shows as "Lv.12".
            _levelLabel.text = string.Format("Lv.{0}", level);
        }));

        _expObserver.Events.AddListener((exp =>
        {
        }));
    }

    void OnEnable()
    {
        _levelObserver.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
        _expObserver.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
    }

    void OnDisable()
    {
        _levelObserver.StopObserve();
        _expObserver.StopObserve();
    }
}
