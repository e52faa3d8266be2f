/*
 * Shows the awards of a finished fight and lets the player quit it. On open it subscribes to the
 * fight controller's OnQuit and fills the coin and diamond labels from the controller's Awards.
 * Quit returns an immediate code shown as a hint, and a later result through OnQuit is also shown
 * as a hint.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIFightSettlementView : UIBaseView
{
    public const string VIEW_NAME = "UIFightSettlementView";

    [SerializeField]
    private Text _damagePoint;
    [SerializeField]
    private Text _seekPoint;
    [SerializeField]
    private Text _assistPoint;
    [SerializeField]
    private Text _sceneCompletionPoint;
    [SerializeField]
    private Text _score;
    [SerializeField]
    private ScrollRect _equipsList;
    
    [SerializeField]
    private Text _diamond;
    [SerializeField]
    private Text _coin;
    [SerializeField]
    private Text _expHero;
    [SerializeField]
    private Text _expPlayer;

    [SerializeField]
    private Text _evaluation;

    #region controller
    
    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        Singleton<FightManager>.Instance.Controller.OnQuit += OnQuit;
        List<DropResult> results = Singleton<FightManager>.Instance.Controller.Awards;
        // Labels are reset to 0 first, so awards missing from the list, or values left from an
        // earlier opening, show as 0.
        _expHero.text = "0";
        _expPlayer.text = "0";
        _coin.text = "0";
        _diamond.text = "0";
        foreach (var value in results)
        {
            switch (value.Type)
            {
                case DropType.Coin:
                    // If Awards holds several Coin entries, the last one wins: 50 then 30 shows
                    // 30.
                    _coin.text = value.IntValue.ToString();
                    break;
                case DropType.Diamond:
                    _diamond.text = value.IntValue.ToString();
                    break;
                case DropType.Exp:
                    break;
                default:
                    break;
            }
        }
        var result = Singleton<FightManager>.Instance.Controller.Result;
    }

    protected override void DoCloseStart()
    {
        Singleton<FightManager>.Instance.Controller.OnQuit -= OnQuit;
        base.DoCloseStart();
    }

    protected override void DoCloseComplete()
    {
        base.DoCloseComplete();
    }

    private void OnQuit(IFightController fightController, int code)
    {
        HintUtility.ShowHintAtErrorCode(code);
    }
    #endregion
    
    public void OnClickShare2QQ()
    {
    }

    public void OnClickShare2Wechat()
    {
    }
    
    public void OnClickQuit()
    {
        HintUtility.ShowHintAtErrorCode(Singleton<FightManager>.Instance.Controller.Quit());
        // The view closes whatever code Quit returns; unsubscribing from OnQuit happens in
        // DoCloseStart.
        Close();
    }
}
