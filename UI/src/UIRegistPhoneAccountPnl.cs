/*
 * Phone registration panel: it checks the phone and password pair, hashes the password with MD5
 * and registers through AuthController. SMS codes are requested for the trimmed phone under
 * DefaultNationCode. The account format depends on the code field: a blank code sends the raw
 * phone text, otherwise Telephone.Make adds the nation code. Results of SMS and register requests
 * arrive through the controller's events, which are followed from open start until close
 * completes.
 */
using AppCore.Controllers;
using Common;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIRegistPhoneAccountPnl : UIBaseView
{
    [SerializeField] private UIBaseView _phoneLoginPnl;

    [SerializeField] private InputField _phone;
    [SerializeField] private InputField _password;
    [SerializeField] private InputField _confirmPwd;
    [SerializeField] private InputField _authcode;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        AuthController.Instance.OnSendSmsAuthCode += OnSendSmsAuthCode;
        AuthController.Instance.OnRegist += OnRegister;
    }

    protected override void DoCloseComplete()
    {
        base.DoCloseComplete();

        AuthController.Instance.OnSendSmsAuthCode -= OnSendSmsAuthCode;
        AuthController.Instance.OnRegist -= OnRegister;
    }

    #region 回调
    private void OnSendSmsAuthCode(AuthController sender, int errorCode, int validityTime)
    {
        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    private void OnRegister(AuthController controller, int errorCode)
    {
        // The panel stays open after either outcome; only the hint for the code is shown.
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(errorCode);
    }
    #endregion

    #region UI响应
    /// <summary>
    /// 点击获取验证按钮.
    /// </summary>
    public void OnClickGetAuthcode()
    {
        // Sent without an empty check. The phone is trimmed here but not in OnClickRegist.
        HintUtility.ShowHintAtErrorCode(AuthController.Instance.SendSmsAuthCode(NationCode.DefaultNationCode, _phone.text.Trim()));

    }

    /// <summary>
    /// 点击注册按钮.
    /// </summary>
    public void OnClickRegist()
    {
        if (string.IsNullOrEmpty(_phone.text))
        {
            HintUtility.ShowHint(Language.PhoneNumberCanNotBeNull);
            return;
        }

        if (string.IsNullOrEmpty(_password.text) || string.IsNullOrEmpty(_confirmPwd.text))
        {
            HintUtility.ShowHint(Language.PasswordCanNotBeNull);
            return;
        }

        if (_password.text != _confirmPwd.text)
        {
            HintUtility.ShowHint(Language.InputPasswordIsDifferent);
            return;
        }

        // A code made only of whitespace counts as no code.
        bool noAuthcode = string.IsNullOrEmpty(_authcode.text.Trim());

        //只有QQ和微信登录格式是openid,这里不存在.
        string account;
        string password = Hash.Md5(_password.text);
        if (noAuthcode)
        {
            account = _phone.text;
        }
        else
        {
            account = Telephone.Make(NationCode.DefaultNationCode, _phone.text);
        }

        // The trimmed code is sent, and the waiting indicator only appears when the call returns
        // EC.Success.
        int errorCode = AuthController.Instance.Regist(account, password, _authcode.text.Trim());
        if (errorCode == EC.Success)
        {
            Waiting.Show();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(errorCode);
        }
    }

    /// <summary>
    /// 点击返回按钮.
    /// </summary>
    public void OnClickBack()
    { 
        Close(null, ()=>
        {
            _phoneLoginPnl.Open();
        });
    }
    #endregion
}
