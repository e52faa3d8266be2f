/*
 * Marks a class as one platform's implementation, carrying its platform id and three feature flags
 * that PlatformManager copies onto the created instance.
 */
using System;

namespace AppCore
{
    /// <summary>
    /// Only classes may carry it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PlatformAttribute : Attribute
    {
        public int Id { get; set; } // 平台ID

        public bool IsThirdLogin { get; set; } // 是否支持第三方登录

        public bool IsQuietAuthenticateRealName { get; set; } // 是否静默实名认证或关联马甲用户

        public bool EnabledGuestRegist { get; set; } // 是否可用游客登录

        public PlatformAttribute(int id, bool isThirdLogin, bool isQuietAuthenticateRealName, bool enabledGuestRegist)
        {
            Id = id;
            IsThirdLogin = isThirdLogin;
            IsQuietAuthenticateRealName = isQuietAuthenticateRealName;
            EnabledGuestRegist = enabledGuestRegist;
        }
    }
}
