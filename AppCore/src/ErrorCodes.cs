/*
 * Client-side error codes returned by request methods; OK maps to the shared success code and the
 * rest start at 1001.
 */
using Models;

namespace AppCore
{
    // 客户端错误码(服务端错误码见 Models.EC)
    public static class ErrorCodes
    {
        public const int OK = EC.Success;
        public const int NetworkError = 1001;               // 未连接, 发送失败
        public const int NotFoundTargetUser = 1002;
        public const int NotFoundTargetLineGrid = 1003;
        public const int PropsSkillNotExist = 1004;
        public const int SmsAuthCodePrecondition = 1005;
        public const int PlatformCommandIsNotDefined = 1006;
    }
}
