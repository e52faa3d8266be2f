/*
 * Root of the login screen: it owns the login-type, phone login, phone register and
 * forget-password panels. Every open hides all of them, and once the open finishes it starts a
 * login. On a third-party platform, Login calls the platform with empty credentials and retries
 * three seconds after a failed result; otherwise it opens the phone login panel. Login results are
 * followed between open start and close start.
 */
using AppCore;
using AppCore.Controllers;
using UnityEngine;

public class UILoginView : UIBaseView
{
    public const string VIEW_NAME = "UILoginView";

    [SerializeField] private UIBaseView _loginTypesPnl;
    [SerializeField] private UILoginByPhonePnl _phoneLoginPnl;
    [SerializeField] private UIBaseView _phoneRegisterPnl;
    [SerializeField] private UIBaseView _forgetPwdPnl;

    private void HideAllPnls()
    {
        _loginTypesPnl.Close();
        _phoneLoginPnl.Close();
        _phoneRegisterPnl.Close();
        _forgetPwdPnl.Close();
    }

    protected override void DoInit()
    {
        base.DoInit();

        // Objects are deactivated directly before Close, so no panel is visible when the view
        // first appears.
        _loginTypesPnl.gameObject.SetActive(false);
        _phoneLoginPnl.gameObject.SetActive(false);
        _phoneRegisterPnl.gameObject.SetActive(false);
        _forgetPwdPnl.gameObject.SetActive(false);

        HideAllPnls();
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        HideAllPnls();
        AuthController.Instance.OnLogin += OnLogin;
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();

        // Runs after the open completes, so the panels hidden in DoOpenStart stay hidden until
        // this chooses one.
        this.Login();
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        AuthController.Instance.OnLogin -= OnLogin;
    }

    #region 按键
    /// <summary>
    /// 点击QQ登陆按钮.
    /// </summary>
    public void OnClickQQLogin()
    {

    }

    /// <summary>
    /// 点击微信登陆按钮.
    /// </summary>
    public void OnClickWechatLogin()
    {

    }

    /// <summary>
    /// 点击手机登陆按钮.
    /// </summary>
    public void OnClickPhoneLogin()
    {
        _loginTypesPnl.Close(null, ()=> 
        {
            _phoneLoginPnl.Open();
        });
    }
    #endregion

    private void Login()
    {
        if (PlatformManager.Instance.CurrentPlatform.IsThirdLogin)
        {
            // Empty credentials are passed because a third-party login gets its identity from the
            // platform.
            HintUtility.ShowHintAtErrorCode(PlatformManager.Instance.CurrentPlatform.Login(string.Empty, string.Empty));
        }
        else
        {
            _phoneLoginPnl.Open();
        }
    }

    #region 登录回调
    private void OnLogin(AuthController sender, int errorCode)
    {
        //三方授权登录失败
        if (errorCode != ErrorCodes.OK)
        {
            if(PlatformManager.Instance.CurrentPlatform.IsThirdLogin)
            {
                // MonoBehaviour.Invoke finds the private Login method by its name string after 3
                // seconds, so renaming Login would silently stop the retry.
                Invoke("Login", 3);
            }
        }
    }
    #endregion
}
