/*
 * Mirrors the local player's nickname into a Text. The handler is added once in Awake, and
 * observation runs only while the component is enabled.
 */
using AppCore;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class NicknameLabel : MonoBehaviour
{
    [SerializeField] private Text _nicknameLabel;
    [SerializeField] private StringObserver _nickname;

    private void Awake()
    {
        _nickname.Events.AddListener((name => _nicknameLabel.text = name));
    }

    private void OnEnable()
    {
        _nickname.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
    }

    private void OnDisable()
    {
        _nickname.StopObserve();
    }
}
