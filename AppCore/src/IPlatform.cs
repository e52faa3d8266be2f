/*
 * Declares the contract for a platform integration: a settable id and login flags, Init and Uninit
 * around use, and Login and AuthenticateRealName, which take optional arguments that default to
 * empty strings and return an int.
 */
namespace AppCore
{
    public interface IPlatform
    {
        int Id { get; set; }

        bool IsThirdLogin { get; set; }

        bool IsQuietAuthenticateRealName { get; set; }

        /// <summary>
        /// 在Launcher页面点击游客登录是否弹出复核窗口
        /// 如果不弹出复核窗口将直接开始游戏。则需要为各个平台
        /// 逐一登记使用哪个账号来处理此问题
        /// </summary>
        bool EnabledGuestRegist { get; set; }

        void Init();

        void Uninit();

        int Login(string account = "", string password = "");

        int AuthenticateRealName(string name = "", string idCard = "");
    }
}
