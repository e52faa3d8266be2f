/*
 * Shows one hero in a bar list, with its icon from the HeroIcon sprite atlas, a selected or
 * unselected frame and an active flag. Selection changes are reported through OnSelectEvent, so a
 * listener receives the item that changed.
 */
using AppCore;
using Common;
using Models;
using System;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class UIBarHeroItem : MonoBehaviour
{
    public const string RES_NAME = "Views/BarView/PFBBarHeroItem";
    public const string SPRITE_ATLAS_NAME = "SpriteAtlas/HeroIcon";

    [SerializeField]
    private Image m_imgHeadIcon;
    [SerializeField]
    private Image m_imgSelectedFrame;
    [SerializeField]
    private Image m_imgUnselectFrame;
    [SerializeField]
    private Image m_imgActiveFlag;

    public event Action<UIBarHeroItem> OnSelectEvent;


    public HeroDefine Define
    {
        get;
        private set;
    }

    private bool _bSelected;

    public bool IsSelected
    {
        get { return _bSelected; }
        // The frames are set on every assignment, but OnSelectEvent fires only when the value
        // changes; setting true twice raises it once.
        set
        {
            Misc.SetActive(m_imgSelectedFrame, value);
            Misc.SetActive(m_imgUnselectFrame, !value);
            if (_bSelected != value)
            {
                _bSelected = value;
                OnSelectEvent?.Invoke(this);
            }
        }
    }

    public bool IsActived
    {
        // Reads activeSelf, so the flag counts as active even when a parent object is hidden.
        get { return m_imgActiveFlag.gameObject.activeSelf; }
        set { Misc.SetActive(m_imgActiveFlag, value); }
    }

    public void RefreshData(HeroDefine ItemDefine)
    {
        Define = ItemDefine;

        SpriteAtlas atlasHead = ResourcePool.GetResourcePool().LoadResource<SpriteAtlas>(SPRITE_ATLAS_NAME);
        m_imgHeadIcon.sprite = atlasHead.GetSprite(Define.Icon);

        var room = Singleton<RoomManager>.Instance.Room;
    }

    public void Clean()
    {
        transform.SetParent(null);
        // If the item was selected, this raises OnSelectEvent with IsSelected now false.
        IsSelected = false;
        IsActived = false;
    }

    public void OnClick()
    {
        IsSelected = true;
    }
}
