/*
 * Shows a division badge sprite chosen from an experience value via DivisionManager. For the
 * player's own badge it also listens for changes and draws the current value right away in Awake.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 道馆徽章动态加载组件，支持外部修改段数
/// </summary>
public class DivsionIcon : MonoBehaviour
{
    [SerializeField]
    private Image _imgIcon;//暂时弄成Image，以后可能是别的

    [SerializeField]
    private IntObserver _Observer;

    [SerializeField]
    private Sprite[] m_imgIcons;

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

    private void Awake()
    {
        // This replaces the serialized reference, so an Image must sit on this same object.
        _imgIcon = GetComponent<Image>();

        SetIsSelf(m_bIsSelf);

        if (m_bIsSelf)
        {
            Refresh(Singleton<PlayerManager>.Instance.MyPlayer.DivisionExp);
        }
    }

    #region Unity methods
    private void OnEnable()
    {
        _Observer.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
    }
    private void OnDisable()
    {
        _Observer.StopObserve();

    }
    #endregion


    public void Refresh(int Value)
    {

        // Division indexes m_imgIcons directly, so the array needs a sprite for every Division
        // value that GetItem can return.
        _imgIcon.sprite = m_imgIcons[Singleton<DivisionManager>.Instance.GetItem(Value).Division];
    }

}
