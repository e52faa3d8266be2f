/*
 * Holds inspector references for a hero screen: the hero list, equipment group, hero show image
 * with its tween controller, description, hero type image and a choose button. Its lifecycle
 * overrides only call the base view, and OnClickClose closes it.
 */
using Common;
using DG.Tweening;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIHeroView : UIBaseView
{
    public static string VIEW_NAME = "UIHeroView";
    /// <summary>
    /// Path of the sprite atlas for hero show images; it is static rather than const, so it can be
    /// reassigned at runtime.
    /// </summary>
    public static string SPRITE_ATLAS_SHOW_NAME = "SpriteAtlas/HeroShow";

    public GameObject m_HeroList;
    public GameObject m_EquipGroup;
    public UITweenedCtrler m_HeroShowTweenCtrler;
    public Image m_imgHeroShow;
    public Text m_labHeroDescript;

    /// <summary>
    /// The stat labels from HP to critical multiplier are grouped under this inspector header for
    /// attributes with equipment worn.
    /// </summary>
    [Header("装备穿戴后属性：")]
    [SerializeField]
    private Text _labHP;
    [SerializeField]
    private Text _labStrength;
    [SerializeField]
    private Text _labConstitution;
    [SerializeField]
    private Text _labDexterous;
    [SerializeField]
    private Text _labIntelligence;
    [SerializeField]
    private Text _labWisdom;
    [SerializeField]
    private Text _labCharm;
    [SerializeField]
    private Text _labStandardArmor;
    [SerializeField]
    private Text _labFlatFootedArmor;
    [SerializeField]
    private Text _labTouchArmor;
    [SerializeField]
    private Text _labWalkRate;
    [SerializeField]
    private Text _labCriticalMultiplier;

    /// <summary>
    /// The six base labels cover strength through charm, without HP, armor, walk rate or critical
    /// multiplier.
    /// </summary>
    [Header("基础属性：")]
    [SerializeField]
    private Text _labBaseStrength;
    [SerializeField]
    private Text _labBaseConstitution;
    [SerializeField]
    private Text _labBaseDexterous;
    [SerializeField]
    private Text _labBaseIntelligence;
    [SerializeField]
    private Text _labBaseWisdom;
    [SerializeField]
    private Text _labBaseCharm;

    [Space]
    [Header("英雄类型")]
    public Image _imgHeroType;
    [SerializeField]
    private Button _chosenFightHeroBtn;
    #region methods
    
    protected override void DoOpenStart()
    {
        base.DoOpenStart();
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
    }

    protected override void DoCloseComplete()
    {
        base.DoCloseComplete();
    }

    public void OnClickClose()
    {
        Close();
    }
    #endregion
}
