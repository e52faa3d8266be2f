/*
 * Shows an integer property of the local player in a Text, formatted by m_Format. Awake adds the
 * formatting handler once, and the observer watches the player only between OnEnable and
 * OnDisable.
 */
using AppCore;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class IntPropertyLabel : MonoBehaviour
{
    [SerializeField] Text _Label;
    [SerializeField] private IntObserver _Observer;
    [SerializeField] string m_Format = "";

    private void Awake()
    {
        _Label = GetComponent<Text>();

        _Observer.Events.AddListener(
            (value) =>
            {
                // An empty format uses plain ToString, so 1500 shows as "1500".
                if (m_Format != "")
                {
                    _Label.text = value.ToString(m_Format);
                }
                else
                {
                    _Label.text = value.ToString();
                }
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
