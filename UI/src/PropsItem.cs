/*
 * Drives one prop skill button. SetSkill binds a PropsSkill, loads its icon and fire sound, and
 * subscribes so that each firing calls RefreshData again. RefreshData rebuilds the cooldown mask
 * and remaining-use count from the skill status and sets NextCanFireTime. OnClick checks that time
 * and the use count before raising OnPropsClickEvent. EnterCd animates the countdown frame by
 * frame. Clear drops the fire subscription before the item is reused.
 */
using System;
using System.Collections;
using AppCore.PropsSkills;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class PropsItem : MonoBehaviour
{
    public const string RES_PATH = "Views/Items/PropsItem";

    public PropsSkill Skill { get; private set; }
    public event Action<PropsItem> OnPropsClickEvent;

    [SerializeField]
    private SpriteAtlas atlasSprite = null;
    [SerializeField]
    private Image propsIcon = null;
    [SerializeField]
    private Text skillCd = null;
    [SerializeField]
    private Text skillMaxFireCount = null;
    [SerializeField]
    private Button button = null;
    [SerializeField]
    private Image mask = null;
    [SerializeField]
    private AudioSource fireSound = null;

    public DateTime NextCanFireTime { get; private set; }

    public void SetSkill(PropsSkill propsSkill)
    {
        Skill = propsSkill;
        propsIcon.sprite = atlasSprite.GetSprite(propsSkill.Define.Icon);
        RefreshData(propsSkill);

        // Calling SetSkill again without Clear adds a second OnFire handler, so each fire
        // refreshes twice.
        propsSkill.OnFireEvent += OnFire;

        fireSound.clip = ResourcePool.GetResourcePool().LoadResource<AudioClip>(propsSkill.Define.FireSound);
    }

    public void Clear()
    {
        // Needs SetSkill to have run first, since Skill is null until then.
        Skill.OnFireEvent -= OnFire;
    }

    /// <summary>
    /// 按钮点击
    /// </summary>
    public void OnClick()
    {
        var define = Skill.Define;

        //cd未满
        if (define.CDTime > 0 && NextCanFireTime >= DateTime.Now)
        {
            HintUtility.ShowHintAtErrorCode(Models.EC.PropsSkillInCdTime);
            return;
        }

        //条件不足
        if (define.MaxFireCount > 0 && Skill.SkillStatus.FiredCount >= define.MaxFireCount)
        {
            HintUtility.ShowHintAtErrorCode(Models.EC.PropsSkillCanFireCountIsZero);
            return;
        }

        // Raised only when both checks pass, and the firing itself is left to subscribers.
        OnPropsClickEvent?.Invoke(this);
    }

    public void PlayerSoundEffect()
    {
        fireSound.volume = (float)CustomConfig.SoundVolume;
        fireSound.Play();
    }

    private void RefreshData(PropsSkill propsSkill)
    {
        bool isBtnEnabled = false;
        var define = propsSkill.Define;
        var status = propsSkill.SkillStatus;

        //cd时间
        if (define.CDTime <= 0)
        {
            skillCd.enabled = false;
            mask.enabled = false;
        }
        else
        {
            //cd已完成，显示图标
            if (status.RemainMilliseconds <= 0)
            {
                // 对象池复用的按钮不带上一局的冷却
                NextCanFireTime = DateTime.MinValue;
                isBtnEnabled = true;
                skillCd.enabled = false;
                mask.enabled = false;
            }
            //cd未完成，显示倒计时
            else
            {
                isBtnEnabled = false;

                var nowTime = DateTime.Now;
                NextCanFireTime = nowTime.AddMilliseconds(status.RemainMilliseconds);
                // totalCd is the full cooldown, so the mask shows the fraction still remaining.
                StartCoroutine(EnterCd(status.RemainMilliseconds, define.CDTime));
            }
        }

        //次数
        if (define.MaxFireCount <= 0)
        {
            skillMaxFireCount.enabled = false;
        }
        else
        {
            // For example, MaxFireCount 3 with FiredCount 1 shows 2.
            var remainCount = define.MaxFireCount - status.FiredCount;
            skillMaxFireCount.enabled = true;
            skillMaxFireCount.text = remainCount.ToString();
            isBtnEnabled = isBtnEnabled && remainCount > 0;
        }
    }

    private IEnumerator EnterCd(int milliseconds, int totalCd)
    {
        mask.enabled = true;
        skillCd.enabled = true;

        while(milliseconds > 0)
        {
            // For example, 2500 ms left of 5000 gives a fill of 0.5.
            mask.fillAmount = (float)milliseconds / totalCd;  //转圈图标
            var second = milliseconds / 1000;

            if(second < 1)
            {
                // Below one second it shows tenths: 750 ms gives (750 % 1000) / 100 = 7, so "0.7".
                skillCd.text = $"0.{((milliseconds % 1000)) / 100}";    //0.9
            }
            else
            {
                // Integer division truncates, so 2500 ms shows "2".
                skillCd.text = second.ToString();    //1 ~ 9
            }

            yield return null;
            // Subtracts real frame time after each frame, and the loop ends once the count reaches
            // zero or less.
            milliseconds -= (int)(Time.deltaTime * 1000);
        }

        mask.enabled = false;
        skillCd.enabled = false;
    }

    private void OnFire(PropsSkill props, int attackerId, int targetId)
    {
        // The attacker and target ids are ignored, and each fire re-reads the status, restarting
        // the cooldown and lowering the count.
        RefreshData(props);
    }
}
