using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Password reset panel: it checks the phone, SMS code and password pair, then sends the new
/// password as an MD5 hash for the account built from DefaultNationCode and the phone. A request
/// the controller accepts shows the waiting indicator, and OnModifyPassword hides it when the
/// result arrives. On success the panel closes and then either logs in with the last account or
/// reopens the phone login panel. The send-code button only takes raycasts while the phone field
/// has text.
/// </summary>
public class UIForgetPasswordPnl : UIBaseView
{
    [SerializeField] private UILoginByPhonePnl _phoneLoginPnl;

    [SerializeField] private InputField _phone;
    [SerializeField] private InputField _password;
    [SerializeField] private InputField _confirmPwd;
    [SerializeField] private InputField _authcode;

    [SerializeField] private Image _sendSmsRaycast;

    /// <summary>
    /// AuthController handlers are added here and removed in DoCloseStart. Calling
    /// OnPhoneNumberInputEditEnd syncs the send-code button with any phone text that is already in
    /// the field.
    /// </summary>
    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        AuthController.Instance.OnSendSmsAuthCode += OnSendSmsAuthCode;
        AuthController.Instance.OnModifyPassword += OnModifyPassword;

        OnPhoneNumberInputEditEnd(_phone.text);
    }

    protected override void DoCloseStart()
    {
        AuthController.Instance.OnModifyPassword -= OnModifyPassword;
        AuthController.Instance.OnSendSmsAuthCode -= OnSendSmsAuthCode;

        base.DoCloseStart();
    }

    public void OnPhoneNumberInputEditEnd(string text)
    {
        //手机号非空才能获取验证码
        _sendSmsRaycast.raycastTarget = !string.IsNullOrEmpty(text);
    }

    public void OnClickGetAuthcode()
    {
        if (string.IsNullOrEmpty(_phone.text))
        {
            HintUtility.ShowHintAtLanguage(Language.PhoneNumberCanNotBeNull);
            return;
        }

        // Only the immediate code from SendSmsAuthCode is shown here. The later result arrives
        // through OnSendSmsAuthCode.
        HintUtility.ShowHintAtErrorCode(AuthController.Instance.SendSmsAuthCode(NationCode.DefaultNationCode, _phone.text));
    }

    public void OnClickResetPassword()
    {
        if (string.IsNullOrEmpty(_authcode.text))
        {
            HintUtility.ShowHintAtLanguage(Language.SMSAuthCode);
            return;
        }

        // Two empty password fields count as matching. The non-empty check below then does
        // nothing, without showing a hint.
        if (_password.text != _confirmPwd.text)
        {
            HintUtility.ShowHintAtLanguage(Language.InputPasswordIsDifferent);
            return;
        }

        if (!string.IsNullOrEmpty(_password.text))
        {
            //只有QQ和微信登录格式是openid,这里不存在.
            var account = Telephone.Make(NationCode.DefaultNationCode, _phone.text);
            var password = Hash.Md5(_password.text);
            // Passes string.Empty as the second argument and the SMS code as the last. The waiting
            // indicator only appears when the call returns OK.
            var errorCode = AuthController.Instance.ModifyPassword(account, string.Empty, password, _authcode.text);
            if (errorCode == ErrorCodes.OK)
            {
                Waiting.Show();
            }
            else
            {
                HintUtility.ShowHintAtErrorCode(errorCode);
            }
        }
    }

    public void OnClickBack()
    {
        Close(null, () => 
        {
            _phoneLoginPnl.Open();
        });
    }

    /// <summary>
    /// The choice between auto-login and the phone panel is made in the close-complete callback, so
    /// it runs after this panel has finished closing.
    /// </summary>
    public void CloseAndLogin()
    {
        Close(null, () =>
        {
            if (Login.CanLoginWithLastAccount())
            {
                Login.LoginWithLastAccount();
            }
            else
            {
                _phoneLoginPnl.Open();
            }
        });
    }

    #region 玩家操作回调
    private void OnModifyPassword(AuthController authController, int code)
    {
        // The indicator is hidden before the branch, so it is cleared on both success and failure.
        Waiting.Hide();

        if (code == ErrorCodes.OK)
        {
            HintUtility.ShowHintAtLanguage(Language.ModifyPasswordSuccess);
            CloseAndLogin();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(code);
        }
    }

    private void OnSendSmsAuthCode(AuthController authController, int code, int validityTime)
    {
        if (code == ErrorCodes.OK)
        {
            HintUtility.ShowHintAtLanguage(Language.SMSAuthCodeSent);
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(code);
        }
    }
    #endregion
}
