/*
 * Shows the player's coin count in a Text. The listener that updates the label is added once in
 * Awake, and the observer watches the current player only while the component is enabled.
 */
using AppCore;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class CoinLabel : MonoBehaviour
{
    #region Inspector
    [SerializeField]
    private Text _coinLabel;//暂时弄成Text类型，ngui为UILabel

    [SerializeField]
    private IntObserver _coin;
    #endregion
    #region Unity methods
    private void Awake()
    {
        _coin.Events.AddListener(coin => { _coinLabel.text = coin.ToString(); });
    }

    private void OnEnable()
    {
        _coin.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
    }

    private void OnDisable()
    {
        _coin.StopObserve();
    }
    #endregion
}
