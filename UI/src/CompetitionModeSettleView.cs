/*
 * Two-step competition settlement panel. SetData resets both panels and plays the star-experience
 * tween. OnStep1TweenEnd then animates the experience change star by star through a chain of
 * coroutines, and the last coroutine enables the next button. The first click swaps to the
 * division panel, whose tween end shows promotion, demotion or no change; the second click closes
 * the view and plays the settle sound.
 */
using AppCore;
using AppCore.Common;
using Common;
using Common.Controllers;
using DG.Tweening;
using Models;
using Net.Protocal;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class CompetitionModeSettleView : UIBaseView
{
    public const string VIEW_NAME = "CompetitionModeSettleView";

    [Header("基本动画控制")]
    [SerializeField]
    private UITweenedCtrler starExpTweenedCtrler;
    [SerializeField]
    private UITweenedCtrler divisionTweenedCtrler;
    [Header("升降段特效持续时间")]
    [SerializeField]
    private float raiseUpAnimaDuration;
    [SerializeField]
    private float falldownAnimaDuration;
    [Header("音效")]
    [SerializeField]
    private AudioClip expIncreaseSound;
    [SerializeField]
    private AudioClip expDecreaseSound;
    [SerializeField]
    private AudioClip divisionStarAddedSound;
    [SerializeField]
    private AudioClip divisionUpSound;
    [Tooltip("竞技场的结算音效要延迟本view关闭时才播放")]
    [SerializeField]
    private AudioClip settleSound;

    [Header("星级信息")]
    [Tooltip("播放星星经验条动画延迟时间(秒)")]
    [SerializeField]
    private float delay;
    [Tooltip("赢家结果")]
    [SerializeField]
    private GameObject winnerResult;

    [Tooltip("输家结果")]
    [SerializeField]
    private GameObject loserResult;

    [Tooltip("本局的经验变化")]
    [SerializeField]
    private Text exp;
    [Tooltip("当前的星星经验数")]
    [SerializeField]
    private Slider starExpSlider;
    [Tooltip("当前段位的星星数")]
    [SerializeField]
    private StarEffect[] currentDivisionStarsSlider;

    [Tooltip("星星成长速度 经验点/每秒")]
    [SerializeField]
    private int starGrowingSpeed;

    [Tooltip("单个星星成长速度")]
    [SerializeField]
    private int divisionGrowingSpeed;
    [SerializeField]
    private Button gotoNextStepBtn;

    [Header("段位信息")]
    [Tooltip("段位Icon")]
    [SerializeField]
    private Image divisionIcon;
    [Tooltip("降段后的段位Icon")]
    [SerializeField]
    private Image falldownDivisionIcon;
    [Tooltip("段位描述")]
    [SerializeField]
    private Text divisionDisplay;

    /// <summary>
    /// Stored by SetData for the later animation and division step. step counts clicks of the next
    /// button: 0, then 1, then 2, after which clicks do nothing.
    /// </summary>
    private int _expDelta;
    private int _divisionExp;
    private int step;

    /// <summary>
    /// Lays out the stars for one experience total. Stars below DivisionStar are full with their
    /// effect on, the star at DivisionStar shows progress past ThresholdExp, and later ones are
    /// empty. Example: ThresholdExp 200, UpExp 100, DivisionStar 2 and exp 250 give a bar at
    /// 50/100, with stars 0 and 1 full, star 2 at 50 and the rest at 0.
    /// </summary>
    private void UpdateCurrentDivisionStarsSlider(int divisionExp)
    {
        DivisionItem currentDivisionInfo = DivisionManager.Instance.GetItem(divisionExp);
        var currentStarExp = divisionExp - currentDivisionInfo.ThresholdExp;
        var currentStarMaxExp = currentDivisionInfo.UpExp;
        starExpSlider.maxValue = currentStarMaxExp;
        starExpSlider.value = currentStarExp;
        for (int i = 0; i < currentDivisionStarsSlider.Length; i++)
        {
            var current = currentDivisionStarsSlider[i];
            if (i < currentDivisionInfo.DivisionStar)
            {
                current.maxValue = currentStarMaxExp;
                current.value = currentStarMaxExp;
                current.Animator.gameObject.SetActive(true);
            }
            else if (i == currentDivisionInfo.DivisionStar)
            {
                current.maxValue = currentStarMaxExp;
                current.value = currentStarExp;
                current.Animator.gameObject.SetActive(false);
            }
            else
            {
                current.maxValue = currentStarMaxExp;
                current.value = 0;
                current.Animator.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Run before each showing. It also undoes what a previous division step changed: the icon
    /// fade, the falldown icon and the name's alpha.
    /// </summary>
    public void SetData(bool isWin, in int divisionExp, int expDelta)
    {
        step = 0;
        starExpTweenedCtrler.gameObject.SetActive(true);
        divisionTweenedCtrler.gameObject.SetActive(false);
        _divisionExp = divisionExp;
        _expDelta = expDelta;
        gotoNextStepBtn.interactable = false;

        winnerResult.SetActive(isWin);
        loserResult.SetActive(!isWin);
        // Only positive deltas get an explicit plus: 15 shows as +15, -8 as -8 and 0 as 0.
        exp.text = string.Format("{0}{1}{2}", Language.StarLevelExp, expDelta > 0 ? "+" : string.Empty, expDelta);

        UpdateCurrentDivisionStarsSlider(divisionExp);

        DivisionItem current = DivisionManager.Instance.GetItem(divisionExp);
        divisionIcon.sprite = SpriteAtlasHelper.LoadSpriteFromAtlas("SpriteAtlas/Division", current.Icon);
        divisionIcon.color = new Color(1, 1, 1, 1);
        divisionIcon.enabled = true;
        divisionDisplay.text = current.Name;
        divisionDisplay.CrossFadeAlpha(1, 0f, true);

        falldownDivisionIcon.color = new Color(1, 1, 1, 0);
        falldownDivisionIcon.enabled = false;

        // This overrides the effects UpdateCurrentDivisionStarsSlider just turned on.
        // ChangeCurrentStarExp lays the stars out again when the animation starts.
        foreach (var item in currentDivisionStarsSlider)
        {
            item.Animator.gameObject.SetActive(false);
        }

        starExpTweenedCtrler.Play();
    }

    /// <summary>
    /// Animates the change inside one star, then restarts itself for the rest. sign is +1 or -1,
    /// and absExpDelta is the amount still to show starting from divisionExp.
    /// </summary>
    IEnumerator ChangeCurrentStarExp(int absExpDelta, int sign, int divisionExp)
    {
        DivisionItem currentDivisionInfo = DivisionManager.Instance.GetItem(divisionExp);
        var currentStarMaxExp = currentDivisionInfo.UpExp;
        var currentStarExp = divisionExp - currentDivisionInfo.ThresholdExp;
        UpdateCurrentDivisionStarsSlider(divisionExp);

        float sliderValue = currentStarExp;
        float sliderValueAbsDelta = 0;
        starExpSlider.maxValue = currentStarMaxExp;
        starExpSlider.value = sliderValue;
        StarEffect starSlider = null;
        if(currentDivisionInfo.DivisionStar< currentDivisionStarsSlider.Length)
        {
            starSlider = currentDivisionStarsSlider[currentDivisionInfo.DivisionStar];
            starSlider.maxValue = currentStarMaxExp;
            starSlider.value = sliderValue;
        }

        // Each frame advances starGrowingSpeed points per second. It stops once the full amount is
        // shown or the bar leaves [0, UpExp), so a change that crosses a star boundary halts at
        // that boundary.
        while (sliderValueAbsDelta< absExpDelta && absExpDelta>0
            &&sliderValue>=0&&sliderValue<currentStarMaxExp)
        {
            var delta = Time.deltaTime * starGrowingSpeed;
            sliderValueAbsDelta += delta;
            var signedDelta = sign * delta;
            sliderValue += signedDelta;
            starExpSlider.value = sliderValue;
            if (starSlider != null)
            {
                starSlider.value = sliderValue;
            }
            yield return null;
        }
        // 矫正误差，让动画停止在目标值上
        var modifiedAbsExpDelta = absExpDelta;
        // modifiedAbsExpDelta becomes the part used up in this star. Example: at 50 of 100, a gain
        // of 80 uses 50, lights this star and leaves 30 for the next.
        if (sign > 0)
        {
            if (absExpDelta + currentStarExp >= currentStarMaxExp)
            {
                modifiedAbsExpDelta = currentStarMaxExp - currentStarExp;
                if (starSlider != null)
                {
                    starSlider.Animator.gameObject.SetActive(true);
                }
                UISound.GetInstance().PlayOneShot(divisionStarAddedSound);
            }
        }
        else
        {
            // A loss larger than the current progress uses only that progress here and turns this
            // star's effect off.
            if (absExpDelta > currentStarExp)
            {
                modifiedAbsExpDelta = currentStarExp;
                if (starSlider != null)
                {
                    starSlider.Animator.gameObject.SetActive(false);
                }
            }
        }
        // 保证动画可以停下来
        if (absExpDelta > 0)
        {
            // At a star's start a loss uses 0 here, so the minimum of 1 moves divisionExp one
            // point lower, to the top of the previous star. For example, 0 of 100 losing 30
            // continues there with 29 left.
            modifiedAbsExpDelta = Mathf.Max(modifiedAbsExpDelta, 1);
        }
        // The chain ends and the next button is enabled when nothing is left, when the loss would
        // reach MinExp, or when the gain would come within one star's UpExp of MaxExp.
        if (absExpDelta == 0 || ((sign < 0 && divisionExp - modifiedAbsExpDelta <= DivisionManager.Instance.MinExp) ||
                          (sign > 0 && divisionExp + modifiedAbsExpDelta >= DivisionManager.Instance.MaxExp - currentDivisionInfo.UpExp)))
        {
            gotoNextStepBtn.interactable = true;
            yield break;
        }


        // Starts the next link with the remaining amount from the shifted total. A gain that fits
        // inside this star leaves 0, so the next call ends the chain.
        if (modifiedAbsExpDelta <= absExpDelta)
        {
            StartCoroutine(ChangeCurrentStarExp(absExpDelta - modifiedAbsExpDelta, sign,
                divisionExp + sign * (modifiedAbsExpDelta)));
        }
    }

    /// <summary>
    /// Waits delay seconds, then starts the chain. A zero delta runs with sign +1 and plays no
    /// sound.
    /// </summary>
    IEnumerator PlayStarExpAmin(float delay)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(ChangeCurrentStarExp(Mathf.Abs(_expDelta), _expDelta >= 0 ? 1 : -1, _divisionExp));

        if (_expDelta > 0)
        {
            UISound.GetInstance().PlayOneShot(expIncreaseSound);
        }
        else if (_expDelta < 0)
        {
            UISound.GetInstance().PlayOneShot(expDecreaseSound);
        }
    }

    protected override void DoCloseComplete()
    {
        // Frees the up or down effects that OnStep2TweenEnd placed under the division icon.
        while (divisionIcon.transform.childCount > 0)
        {
            AppCore.Common.GameObjectPool.Free(divisionIcon.transform.GetChild(0).gameObject);
        }
        UISound.GetInstance().PlayOneShot(settleSound);
        base.DoCloseComplete();
    }

    public void OnStep1TweenEnd()
    {
        StartCoroutine(PlayStarExpAmin(delay));
    }

    public void OnStep2TweenEnd()
    {
        // 段位相关
        gotoNextStepBtn.interactable = true;
        var oldDivision = DivisionManager.Instance.GetItem(_divisionExp);
        var newExp = _divisionExp + _expDelta;
        var currentDivision = DivisionManager.Instance.GetItem(newExp);
        if (currentDivision.Division > oldDivision.Division)
        {
            // On promotion both icons are hidden so only the pooled up effect shows, and the new
            // name fades in from transparent over raiseUpAnimaDuration.
            divisionIcon.enabled = false;
            falldownDivisionIcon.enabled = false;
            var go = AppCore.Common.GameObjectPool.Allocate(currentDivision.UpEffect);
            go.transform.SetParent(divisionIcon.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.gameObject.SetActive(true);
            this.divisionDisplay.text = currentDivision.Name;
            this.divisionDisplay.CrossFadeAlpha(0, 0f, true);
            this.divisionDisplay.CrossFadeAlpha(1, raiseUpAnimaDuration, true);
            UISound.GetInstance().PlayOneShot(divisionUpSound);
        }
        else if (currentDivision.Division < oldDivision.Division)
        {
            // On demotion the old icon stays and crossfades into the new one over
            // falldownAnimaDuration. The name changes only when that fade completes.
            var go = AppCore.Common.GameObjectPool.Allocate(currentDivision.DownEffect);
            go.transform.SetParent(divisionIcon.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.gameObject.SetActive(true);
            this.falldownDivisionIcon.sprite = SpriteAtlasHelper.LoadSpriteFromAtlas("SpriteAtlas/Division",
                currentDivision.Icon);
            divisionIcon.enabled = true;
            falldownDivisionIcon.enabled = true;
            this.divisionIcon.DOFade(0, falldownAnimaDuration);
            this.falldownDivisionIcon.DOFade(1, falldownAnimaDuration).OnComplete(()=> {
                this.divisionDisplay.text = currentDivision.Name;
            });
        }
        else
        {
            divisionIcon.enabled = true;
            falldownDivisionIcon.enabled = false;
            this.divisionDisplay.text = currentDivision.Name;
        }
    }

    public void OnClickNextToDivision()
    {
        // Step 0 swaps to the division panel and disables the button until OnStep2TweenEnd. Step 1
        // plays the division tween with false and closes the view. Any later click does nothing.
        switch (step)
        {
            case 0:
                starExpTweenedCtrler.gameObject.SetActive(false);
                divisionTweenedCtrler.gameObject.SetActive(true);
                divisionTweenedCtrler.Play();
                step = 1;
                gotoNextStepBtn.interactable = false;
                break;
            case 1:
                divisionTweenedCtrler.Play(false);
                Close();
                step = 2;
                break;

        }
    }
}
