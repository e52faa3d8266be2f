/*
 * Test platform. Login forwards the account and password to AuthController with an empty third
 * argument. In quiet real-name mode, AuthenticateRealName replaces both values with the current
 * account. Init and Uninit are empty.
 */
using Common;
using AppCore;
using AppCore.Controllers;

[Platform(PlatformDefine.THIRD_PARTY_TEST, false, true, false)]
public class TestPlatform : IPlatform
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
            // The logged-in account fills both the name and the ID card fields.
            name = Singleton<AuthController>.Instance.Account;
            idCard = Singleton<AuthController>.Instance.Account;
        }
        return Singleton<AuthController>.Instance.AuthenticateRealName(name, idCard);
    }
}
