/*
 * Press platform. Login forwards the account and password to AuthController with an empty third
 * argument. AuthenticateRealName always passes the caller's name and ID unchanged, regardless of
 * IsQuietAuthenticateRealName.
 */
using Common;
using AppCore;
using AppCore.Controllers;

[Platform(PlatformDefine.THIRD_PARTY_PRESS, false, false, true)]
public class PressPlatform : IPlatform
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
        return Singleton<AuthController>.Instance.AuthenticateRealName(name, idCard);
    }
}
