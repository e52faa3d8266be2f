/*
 * Phone login panel: it fills the phone field from the stored account, checks the input, and logs
 * in through the current platform with the password hashed as MD5. Text that passes
 * Telephone.CheckMobile is wrapped with DefaultNationCode; any other text is sent as typed. Login
 * results are followed from open start until close completes, and a success closes the panel. The
 * other buttons close it and open a sibling panel once the close finishes.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UILoginByPhonePnl : UIBaseView
{
    [SerializeField] private UIBaseView _loginTypesPnl;
    [SerializeField] private UIBaseView _forgetPwdPnl;
    [SerializeField] private UIBaseView _registerPnl;

    [SerializeField] private InputField _phone;
    [SerializeField] private InputField _password;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        AuthController.Instance.OnLogin += OnLogin;

        string phone = string.Empty;
        // If the stored account parses as a telephone account, only its mobile part is shown.
        // Otherwise the raw account is used, and an empty value leaves the field unchanged.
        if (Telephone.Parse(AuthController.Instance.Account, out _, out var mobile))
        {
            phone = mobile;
        }
        else
        {
            phone = AuthController.Instance.Account;
        }

        if (!string.IsNullOrEmpty(phone))
        {
            _phone.text = phone;
        }
    }

    protected override void DoCloseComplete()
    {
        base.DoCloseComplete();
        // The handler is only removed after closing completes, so results that arrive during the
        // close still reach OnLogin.
        AuthController.Instance.OnLogin -= OnLogin;
    }

    #region 登录回调
    private void OnLogin(AuthController ctrller, int error)
    {
        // Only success is handled here. A failed login leaves the panel open.
        if(error == ErrorCodes.OK)
        {
            Close();
        }
    }
    #endregion

    #region UI按键响应
    /// <summary>
    /// 点击登录按钮.
    /// </summary>
    public void OnClickLogin()
    {
        if (string.IsNullOrEmpty(_phone.text))
        {
            HintUtility.ShowHint(Language.PhoneNumberCanNotBeNull);
            return;
        }

        if (string.IsNullOrEmpty(_password.text))
        {
            HintUtility.ShowHint(Language.PasswordCanNotBeNull);
            return;
        }

        string phoneNumber = string.Empty;
        if (Telephone.CheckMobile(_phone.text))
        {
            phoneNumber = Telephone.Make(NationCode.DefaultNationCode, _phone.text);
        }
        else
        {
            phoneNumber = _phone.text;
        }
        //md5加密后的密码.
        string password = Hash.Md5(_password.text);
        // The waiting indicator is only shown when the platform accepts the request. A rejected
        // call shows its error code.
        int code = PlatformManager.Instance.CurrentPlatform.Login(phoneNumber, password);
        if(code == ErrorCodes.OK)
        {
            Waiting.Show();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(code);
        }
    }

    /// <summary>
    /// 点击忘记密码按钮.
    /// </summary>
    public void OnClickForgetPwd()
    {
        Close(null, ()=>
        {
            _forgetPwdPnl.Open();
        });
    }

    /// <summary>
    /// 点击注册新账号按钮.
    /// </summary>
    public void OnClickRegister()
    {
        Close(null, () =>
        {
            _registerPnl.Open();
        });
    }

    /// <summary>
    /// 点击关闭按钮.
    /// </summary>
    public void OnClickClose()
    {
        Close(null, () =>
        {
            _loginTypesPnl.Open();
        });
    }
    #endregion
}
