/*
 * Submits a bug report as a complaint with target 0 and a reason picked by five toggles,
 * defaulting to Other. The toggle listeners are added once in DoInit. The view listens to
 * OnComplain from open start to close start and shows the waiting indicator after an accepted
 * commit. On a successful result it clears the text, closes and thanks the user.
 */
using AppCore.Controllers;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIBugReportView : UIBaseView
{
	public const string VIEW_NAME = "UIBugReportView";

	[SerializeField]
	private InputField inputField;

	[SerializeField]
	private Toggle network;
	[SerializeField]
	private Toggle match;
	[SerializeField]
	private Toggle map;
	[SerializeField]
	private Toggle settle;
	[SerializeField]
	private Toggle other;

	/// <summary>
	/// Holds the reason of the last toggle turned on; it is not reset on open or close.
	/// </summary>
	ComplainReason reason = ComplainReason.Other;
	public void OnClickCommit()
	{
		if (string.IsNullOrEmpty(inputField.text))
		{
			return;
		}

		int Code = Singleton<PlayerController>.Instance.Complain(0,reason, inputField.text);
		HintUtility.ShowHintAtErrorCode(Code);

		if (Code == EC.Success)
		{
			Waiting.Show();
		}
	}

	public void OnClickCancel()
	{
		inputField.text = null;
		Close();
	}
    #region inherit
    protected override void DoInit()
    {
        base.DoInit();
        network.onValueChanged.AddListener((bool isOn) =>
        {
            SetReason(isOn, ComplainReason.NetworkReconnect);
        });
        match.onValueChanged.AddListener((bool isOn) =>
        {
            SetReason(isOn, ComplainReason.FightMatch);
        });
        map.onValueChanged.AddListener((bool isOn) =>
        {
            SetReason(isOn, ComplainReason.Map);
        });
        settle.onValueChanged.AddListener((bool isOn) =>
        {
            SetReason(isOn, ComplainReason.Settle);
        });

        other.onValueChanged.AddListener((bool isOn) =>
        {
            SetReason(isOn, ComplainReason.Other);
        });
    }
    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        Singleton<PlayerController>.Instance.OnComplain += OnComplain;
    }

    protected override void DoCloseStart()
    {
        Singleton<PlayerController>.Instance.OnComplain -= OnComplain;
        base.DoCloseStart();
    }

    private void OnComplain(PlayerController arg1, int Code, ComplainReason reason, int targetId)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == EC.Success)
        {
            inputField.text = string.Empty;
            Close();
            HintUtility.ShowHint(Language.ThankYouForReport);
        }
    }
    void SetReason(bool isOn,ComplainReason reason)
    {
        // Off events are ignored, so whichever toggle was last switched on sets the reason, in
        // whatever order the off and on events arrive.
        if (!isOn)
        {
            return;
        }
        // this. is needed because the parameter hides the field of the same name.
        this.reason = reason;
    }

    #endregion
}
