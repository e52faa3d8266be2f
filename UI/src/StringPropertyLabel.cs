/*
 * Copies an observed string property of the local player into the Text on this object. It
 * subscribes once in Awake and observes only while enabled.
 */
using AppCore;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class StringPropertyLabel : MonoBehaviour
{
    [SerializeField] Text _Label;
    [SerializeField] StringObserver _Observer;

    private void Awake()
    {
        // This object's own Text replaces any label assigned in the Inspector.
        _Label = GetComponent<Text>();

        _Observer.Events.AddListener(
            (name) =>
            {
                _Label.text = name;
            }
        );
    }

    private void OnEnable()
    {
        _Observer.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
    }

    private void OnDisable()
    {
        _Observer.StopObserve();
    }
}
