/*
 * Default platform. Login passes the account and password to AuthController with an empty third
 * argument. In quiet real-name mode, AuthenticateRealName discards the given name and ID. Init and
 * Uninit do nothing.
 */
using Common;
using AppCore;
using AppCore.Controllers;

[Platform(PlatformDefine.DEFAULT, false, true, true)]
public class DefaultPlatform : IPlatform
{
    public int Id { get; set; }
    public bool IsThirdLogin { get; set; }
    public bool IsQuietAuthenticateRealName { get; set; }
    public bool EnabledGuestRegist { get; set; }

    public void Init()
    {
    }

    public void Uninit()
    {
    }

    public int Login(string account, string password)
    {
        return Singleton<AuthController>.Instance.Login(account, password,string.Empty);
    }

    public int AuthenticateRealName(string name = "", string idCard = "")
    {
        if (IsQuietAuthenticateRealName)
        {
            // Both fields receive the logged-in account name, which replaces whatever the caller
            // passed.
            name = Singleton<AuthController>.Instance.Account;
            idCard = Singleton<AuthController>.Instance.Account;
        }
        return Singleton<AuthController>.Instance.AuthenticateRealName(name, idCard);
    }
}
