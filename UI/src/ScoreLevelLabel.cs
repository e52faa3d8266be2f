/*
 * Shows the name of the score tier that ScoreManager returns for a score value. When the label is
 * marked as the local player's, SetIsSelf subscribes Refresh and starts observing, and Awake fills
 * the label at once from the current score.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class ScoreLevelLabel : MonoBehaviour
{
    [SerializeField] Text _Label;
    [SerializeField] IntObserver _Observer;

    public bool m_bIsSelf = false;

    public void SetIsSelf(bool bSelf)
    {
        m_bIsSelf = bSelf;
        if (m_bIsSelf)
        {
            _Observer.Events.AddListener(Refresh);
            _Observer.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
        }
        else
        {
            _Observer.Events.RemoveListener(Refresh);
        }
    }

    // Use this for initialization
    void Awake()
    {
        _Label = GetComponent<Text>();
        SetIsSelf(m_bIsSelf);
        if (m_bIsSelf)
        {
            Refresh(Singleton<PlayerManager>.Instance.MyPlayer.Score);
        }
    }

    public void Refresh(int Value)
    {
        _Label.text = Singleton<ScoreManager>.Instance.GetItem(Value).Name;
    }

    void OnEnable()
    {
        // Observation starts on every enable, but Refresh only runs if SetIsSelf subscribed it.
        _Observer.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
    }

    void OnDisable()
    {
        _Observer.StopObserve();
    }
}
