/*
 * Keeps a Text in step with the player's diamond count. The listener is registered once in Awake,
 * and observation of the current player starts on enable and stops on disable.
 */
using AppCore;
using Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 钻石数显示动态组件，支持外部修改钻石数
/// </summary>
public class DiamondLabel : MonoBehaviour
{
    [SerializeField]
    private IntObserver _diamond;

    [SerializeField]
    private Text _diamondLabel;

    #region Unity methods
    private void Awake()
    {
        _diamond.Events.AddListener(diamond => { _diamondLabel.text = diamond.ToString(); });
    }

    private void OnEnable()
    {
        _diamond.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
    }

    private void OnDisable()
    {
        _diamond.StopObserve();
    }
    #endregion
}
