/*
 * Logs in with the account and password saved in PlayerPrefs. An OK code from the platform login
 * shows the waiting mark; any other code becomes a hint.
 */
using AppCore;
using UnityEngine;

/// <summary>
/// 用上次保存的账号登录 (AuthController saves it under "Account"/"Password" after a login).
/// </summary>
public static class Login
{
    private const string KeyAccount = "Account";
    private const string KeyPassword = "Password";

    public static bool CanLoginWithLastAccount()
    {
        // Only the account is checked, so an empty saved password still allows the attempt.
        return !string.IsNullOrEmpty(PlayerPrefs.GetString(KeyAccount, string.Empty));
    }

    public static void LoginWithLastAccount()
    {
        int code = PlatformManager.Instance.CurrentPlatform.Login(PlayerPrefs.GetString(KeyAccount, string.Empty), PlayerPrefs.GetString(KeyPassword, string.Empty));
        if (code == ErrorCodes.OK)
        {
            Waiting.Show();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(code);
        }
    }
}
