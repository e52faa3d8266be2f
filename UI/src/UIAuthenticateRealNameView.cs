/*
 * Collects a real name and an ID card number, submits them through the current platform, and
 * closes when AuthController reports success. The submit call returns an immediate code, which is
 * shown as a hint. The final result arrives through OnAuthenticateRealName, which is subscribed
 * from open complete to close complete.
 */
using AppCore.Controllers;
using Common;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIAuthenticateRealNameView : UIBaseView
{
	public const string VIEW_NAME = "UIAuthenticateRealNameView";

	[SerializeField]
	private InputField _nameInputField;
	[SerializeField]
	private InputField _idCardInputField;

	protected override void DoOpenStart() 
	{
		base.DoOpenStart();
		// Both inputs are cleared on every open, so an earlier entry is not shown again.
		_nameInputField.text = string.Empty;
		_idCardInputField.text = string.Empty;
	}

	protected override void DoOpenComplete()
	{
		base.DoOpenComplete();
		Singleton<AuthController>.Instance.OnAuthenticateRealName += OnAuthenticateRealName;
	}

	protected override void DoCloseComplete()
	{
		base.DoCloseComplete();
		Singleton<AuthController>.Instance.OnAuthenticateRealName -= OnAuthenticateRealName;
	}

	public void OnClickComfirm()
	{
		string realName = _nameInputField.text.Trim();
		string idCard = _idCardInputField.text.Trim();
		int errorCode = Singleton<AppCore.PlatformManager>.Instance.CurrentPlatform.AuthenticateRealName(realName, idCard);
		HintUtility.ShowHintAtErrorCode(errorCode);
	}

	private void OnAuthenticateRealName(AuthController sender, int errorCode, string message)
	{
		if (errorCode != EC.Success)
		{
			// A non-empty message is shown after the code's name, as "name: message"; otherwise
			// the standard hint for the code is shown.
			if (string.IsNullOrEmpty(message))
			{
				HintUtility.ShowHintAtErrorCode(errorCode);
			}
			else
			{
				HintUtility.ShowHint(string.Format("{0}: {1}",EC.ToString(errorCode),message));
			}
		}
		else
		{
			Close();
		}
	}
}
