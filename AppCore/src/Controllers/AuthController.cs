/*
 * Keeps the signed-in player's account state and drives the anti-addiction warnings. Start loads
 * the saved account and password from PlayerPrefs, creates the warning timer and registers
 * response handlers with the network manager. Stop undoes all of this, and the other members
 * depend on what Start sets up. Each request method only sends a message and reports whether the
 * send worked. The real outcome arrives later in the matching Handle method, which updates state,
 * saves the credentials on success and raises the public callback. A successful login or real-name
 * response can arm the timer, whose tick raises each warning reason at most once until Start runs
 * again.
 */
using System;
using System.Linq;
using UnityEngine;
using Models;
using Common;
using Network;
using Models.Msgs;

namespace AppCore.Controllers
{
    /// <summary>
    /// 认证协作器
    /// </summary>
    public class AuthController : Singleton<AuthController>
    {
        /// <summary>
        /// These are the PlayerPrefs keys that SaveAccount writes and LoadAccount reads.
        /// </summary>
        private const string KeyAccount = "Account";
        private const string KeyPassword = "Password";
        /// <summary>
        /// This is the tick period handed to ITimer.Interval, so it is in whatever unit that timer
        /// uses.
        /// </summary>
        private const int AntiAddictionWarningInterval = 1000;

        /// <summary>
        /// Start reads this config. It supplies the warning lead time and the underage no-login
        /// time ranges that the timer tick checks.
        /// </summary>
        private Misc _misc;
        /// <summary>
        /// This is the server's Unix time from the last successful login, and
        /// _serverTimestampLocalTime is the local UTC moment it arrived.
        /// InUnderageCannotLoginTimeRanges adds the local time elapsed since then to estimate the
        /// current server time.
        /// </summary>
        private long _serverTimestamp;
        private DateTime _serverTimestampLocalTime;
        /// <summary>
        /// This is the local moment when allowed play time runs out. Start sets it to now, so the
        /// remaining time reads 0 until a login or real-name response moves it forward.
        /// </summary>
        private DateTime _antiAddictionExpiredTime;
        /// <summary>
        /// Holds one flag per AntiAddictionWarningReason, indexed by the enum value and sized by
        /// AntiAddictionWarningReason.Count. A set flag means that reason was already raised, so
        /// the tick skips it.
        /// </summary>
        private bool[] _antiAddictionWarningStates = new bool[(int)AntiAddictionWarningReason.Count];
        /// <summary>
        /// Start creates this timer, and Stop destroys it and sets it to null. Disconnected and the
        /// Expired branch switch it off, while the login and real-name handlers switch it on.
        /// </summary>
        private ITimer _antiAddictionWarningTimer;

        /// <summary>
        /// 平台账号
        /// </summary>
        public string Account
        {
            get;
            private set;
        }

        /// <summary>
        /// 平台账号密码
        /// </summary>
        public string Password
        {
            get;
            private set;
        }

        /// <summary>
        /// 服务器时间
        /// </summary>
        public DateTime ServerTime => UnixTimestamp.ToDateTime(_serverTimestamp);

        /// <summary>
        /// 是否是游客账号
        /// </summary>
        public bool IsGuest
        {
            get;
            private set;
        }

        /// <summary>
        /// 认证令牌
        /// </summary>
        public string Token
        {
            get;
            private set;
        }

        /// <summary>
        /// 是否实名认证过了
        /// </summary>
        public bool IsRealName
        {
            get;
            private set;
        }

        /// <summary>
        /// 年龄
        /// </summary>
        public int Age
        {
            get;
            private set;
        }

        /// <summary>
        /// 是否是成人
        /// </summary>
        public bool IsAdult => AgeHelper.IsAdult(Age);

        /// <summary>
        /// 防沉迷剩余时间,单位为秒，为 0 则表示无法进入游戏
        /// </summary>
        public long AntiAddictionRemainingTime
        {
            get
            {
                // Takes the seconds between now and the expiry, truncated toward zero by the cast
                // and clamped at 0. For example, an expiry 90.7 s away gives 90, and one 5 s in
                // the past gives 0.
                long remianingTime = (long)(_antiAddictionExpiredTime - DateTime.Now).TotalSeconds;
                if (remianingTime < 0)
                    remianingTime = 0;
                return remianingTime;
            }
        }

        /// <summary>
        /// 发送短信验证码回调
        /// </summary>
        public Action<AuthController, int, int> OnSendSmsAuthCode { get; set; }

        /// <summary>
        /// 注册回调
        /// </summary>
        public Action<AuthController, int> OnRegist { get; set; }

        /// <summary>
        /// 登录回调
        /// </summary>
        public Action<AuthController, int> OnLogin { get; set; }

        /// <summary>
        /// 实名认证回调
        /// </summary>
        public Action<AuthController, int, string> OnAuthenticateRealName { get; set; }

        /// <summary>
        /// 收到防沉迷警告
        /// </summary>
        public Action<AuthController, AntiAddictionWarningReason> OnAntiAddictionWarning { get; set; }

        /// <summary>
        /// 修改密码回调
        /// </summary>
        public Action<AuthController, int> OnModifyPassword { get; set; }

        /// <summary>
        /// Must run before the other members, because it loads _misc and creates the timer that the
        /// tick, Disconnected and the handlers dereference.
        /// </summary>
        public void Start()
        {
            _misc = ConfigManager.Instance.Get<Misc>("Misc.json");
            _serverTimestamp = 0;
            _antiAddictionExpiredTime = DateTime.Now;
            // Restores the last saved credentials so callers can offer login with them.
            LoadAccount();

            // Nothing here sets Active when the timer is created. Only the login and real-name
            // handlers switch it on.
            _antiAddictionWarningTimer = TimerFactory.Instance.Create(TimerType.Coroutine, "");
            _antiAddictionWarningTimer.Interval = AntiAddictionWarningInterval;
            _antiAddictionWarningTimer.OnTick += AntiAddictionWarningTimerTick;

            // Clears the warnings raised in an earlier session so each reason can fire again.
            for (int i = 0; i < _antiAddictionWarningStates.Length; ++i)
                _antiAddictionWarningStates[i] = false;

            // Every handler registered here is removed in Stop under the same message type.
            NetClientServiceManager.Instance.OnDisconnected += Disconnected;
            NetClientServiceManager.Instance.RegisterHandler<SendSmsAuthCodeRspMsg>(HandleSendSmsAuthCodeRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<RegistRspMsg>(HandleRegistRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<LoginRspMsg>(HandleLoginRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<AuthenticateRealNameRspMsg>(HandleAuthenticateRealNameRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<ModifyPasswordRspMsg>(HandleModifyPasswordRspMsg);
        }

        public void Stop()
        {
            // The timer is deactivated and its tick handler unhooked before Destroy, then the
            // field is set to null. After this, Stop, Disconnected and the arming handlers would
            // dereference null until Start runs again.
            _antiAddictionWarningTimer.Active = false;
            _antiAddictionWarningTimer.OnTick -= AntiAddictionWarningTimerTick;
            _antiAddictionWarningTimer.Destroy();
            _antiAddictionWarningTimer = null;

            NetClientServiceManager.Instance.OnDisconnected -= Disconnected;
            NetClientServiceManager.Instance.UnregisterHandler<SendSmsAuthCodeRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<RegistRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<LoginRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<AuthenticateRealNameRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ModifyPasswordRspMsg>();
        }

        /// <summary>
        /// 发送短信验证码
        /// </summary>
        /// <param name="nationCode"></param>
        /// <param name="mobile"></param>
        /// <returns></returns>
        public int SendSmsAuthCode(string nationCode, string mobile)
        {
            // Only sends the request. The return value says whether it left the client, and the
            // server's error code and the code's validity time arrive later through
            // OnSendSmsAuthCode.
            SendSmsAuthCodeReqMsg msg = new SendSmsAuthCodeReqMsg()
            {
                NationCode = nationCode,
                Mobile = mobile,
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="account"></param>
        /// <param name="password"></param>
        /// <param name="authCode"></param>
        /// <returns></returns>
        public int Regist(string account, string password, string authCode)
        {
            // When the current platform does not allow registration without SMS, a null or empty
            // auth code is rejected locally with SmsAuthCodePrecondition and nothing is sent.
            if (!PlatformManager.Instance.CurrentPlatform.EnabledGuestRegist && string.IsNullOrEmpty(authCode))
                return ErrorCodes.SmsAuthCodePrecondition;

            // If a share code is present, its SharerId goes with the request; otherwise 0 is sent.
            ShareCode shareCode = ShareManager.Instance.Code;
            RegistReqMsg msg = new RegistReqMsg()
            {
                PlatformId = LiveController.Instance.Config.PlatformId,
                Account = account,
                Password = password,
                AuthCode = authCode,
                Device = SystemInfo.deviceUniqueIdentifier,
                SharerId = shareCode == null ? 0 : shareCode.SharerId,
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCodes.NetworkError;
            }
            // The credentials are kept in memory only after a successful send. HandleRegistRspMsg
            // then saves them and reuses them for the follow-up login.
            Account = msg.Account;
            Password = msg.Password;
            return ErrorCodes.OK;
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="account"></param>
        /// <param name="password"></param>
        /// <param name="validation"></param>
        /// <returns></returns>
        public int Login(string account, string password, string validation = "")
        {
            // Sends the login request with the anti-addiction flag taken from the client config.
            // The result arrives in HandleLoginRspMsg.
            ShareCode shareCode = ShareManager.Instance.Code;
            LoginReqMsg msg = new LoginReqMsg()
            {
                PlatformId = LiveController.Instance.Config.PlatformId,
                Account = account,
                Password = password,
                Validation = validation,
                Device = SystemInfo.deviceUniqueIdentifier,
                EnabledAntiAddiction = LiveController.Instance.ClientConfig.EnabledAntiAddiction,
                SharerId = shareCode == null ? 0 : shareCode.SharerId,
                OperatingSystem = LiveController.Instance.OperatingSystem,
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCodes.NetworkError;
            }
            // The credentials are stored in memory before the server answers. They are written to
            // PlayerPrefs only once the response reports OK.
            Account = account;
            Password = password;
            return ErrorCodes.OK;
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="account"></param>
        /// <param name="oldPassword"></param>
        /// <param name="newPassword"></param>
        /// <param name="authCode"></param>
        /// <returns></returns>
        public int ModifyPassword(string account, string oldPassword, string newPassword, string authCode)
        {
            ModifyPasswordReqMsg msg = new ModifyPasswordReqMsg()
            {
                PlatformId = LiveController.Instance.Config.PlatformId,
                Account = account,
                OldPassword = oldPassword,
                NewPassword = newPassword,
                AuthCode = authCode,
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCodes.NetworkError;
            }
            // The new password replaces the in-memory one as soon as the send succeeds.
            // HandleModifyPasswordRspMsg saves it only when the server reports OK.
            Account = account;
            Password = newPassword;
            return ErrorCodes.OK;
        }

        /// <summary>
        /// 更新认证令牌
        /// </summary>
        /// <returns></returns>
        public int UpdateToken()
        {
            // The request carries no data, so a default value is sent. This class registers no
            // handler for its response.
            UpdateTokenReqMsg msg = default(UpdateTokenReqMsg);
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        /// <summary>
        /// 实名认证
        /// </summary>
        /// <param name="name"></param>
        /// <param name="idCard"></param>
        /// <returns></returns>
        public int AuthenticateRealName(string name, string idCard)
        {
            // The result arrives in HandleAuthenticateRealNameRspMsg, which updates the age and
            // the anti-addiction deadline.
            AuthenticateRealNameReqMsg msg = new AuthenticateRealNameReqMsg()
            {
                Name = name,
                IdCard = idCard,
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        /// <summary>
        /// 防沉迷提示计时器回调函数
        /// </summary>
        private void AntiAddictionWarningTimerTick(ITimer sender)
        {
            // This check raises InUnderageCannotLoginTimeRanges once, when the estimated server
            // time falls inside a configured range. The flag is tested first, so the range scan is
            // skipped after the warning has fired.
            if (!_antiAddictionWarningStates[(int)AntiAddictionWarningReason.InUnderageCannotLoginTimeRanges] && InUnderageCannotLoginTimeRanges())
            {
                _antiAddictionWarningStates[(int)AntiAddictionWarningReason.InUnderageCannotLoginTimeRanges] = true;
                OnAntiAddictionWarning?.Invoke(this, AntiAddictionWarningReason.InUnderageCannotLoginTimeRanges);
            }

            // This check raises AheadTime once, when the remaining seconds drop to the configured
            // lead time; for example, a lead of 300 and 299 s remaining fires here. If the
            // deadline has already passed, AheadTime and Expired both fire in the same tick,
            // AheadTime first.
            if (!_antiAddictionWarningStates[(int)AntiAddictionWarningReason.AheadTime] && AntiAddictionRemainingTime <= _misc.AntiAddictionWarningAheadTime)
            {
                _antiAddictionWarningStates[(int)AntiAddictionWarningReason.AheadTime] = true;
                OnAntiAddictionWarning?.Invoke(this, AntiAddictionWarningReason.AheadTime);
            }

            // On expiry the timer is stopped before the callback runs, so no further tick happens.
            // A later login or real-name response has to arm it again.
            if (!_antiAddictionWarningStates[(int)AntiAddictionWarningReason.Expired] && AntiAddictionRemainingTime <= 0)
            {
                _antiAddictionWarningStates[(int)AntiAddictionWarningReason.Expired] = true;
                _antiAddictionWarningTimer.Active = false;
                OnAntiAddictionWarning?.Invoke(this, AntiAddictionWarningReason.Expired);
            }
        }

        private void Disconnected(NetClientServiceManager sender)
        {
            // Losing the connection pauses the warnings. They resume only when a login or
            // real-name response switches the timer on again.
            _antiAddictionWarningTimer.Active = false;
        }

        /// <summary>
        /// 发送短信验证码应答
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleSendSmsAuthCodeRspMsg(INetClientService service, NetPackage package)
        {
            SendSmsAuthCodeRspMsg msg = package.GetMessage<SendSmsAuthCodeRspMsg>();
            // Passes the server's error code and validity time straight to the callback without
            // changing any state.
            OnSendSmsAuthCode?.Invoke(this, msg.ErrorCode, msg.ValidityTime);
        }

        /// <summary>
        /// 注册应答
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleRegistRspMsg(INetClientService service, NetPackage package)
        {
            RegistRspMsg msg = package.GetMessage<RegistRspMsg>();
            if (msg.ErrorCode == ErrorCodes.OK)
            {
                // The credentials stored by Regist are saved before OnRegist runs.
                SaveAccount();
            }
            OnRegist?.Invoke(this, msg.ErrorCode);

            if (msg.ErrorCode == ErrorCodes.OK)
            {
                // After a successful registration, a login starts with the same credentials. If
                // that send fails, OnLogin is raised here with the error, because no login
                // response will follow.
                int loginErrorCode = Login(Account, Password);
                if (loginErrorCode != ErrorCodes.OK)
                {
                    OnLogin?.Invoke(this, loginErrorCode);
                }
            }
        }

        /// <summary>
        /// 登录应答
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleLoginRspMsg(INetClientService service, NetPackage package)
        {
            LoginRspMsg msg = package.GetMessage<LoginRspMsg>();
            if (msg.ErrorCode == ErrorCodes.OK)
            {
                // The server time and the local UTC arrival moment are captured together, so
                // server time can later be estimated from the local time elapsed.
                _serverTimestamp = msg.ServerTimestamp;
                _serverTimestampLocalTime = DateTime.UtcNow;
                IsGuest = msg.IsGuest;
                Token = msg.Token;
                IsRealName = msg.IsRealName;
                Age = msg.Age;
                // The server sends the remaining seconds. Turning them into a local deadline lets
                // AntiAddictionRemainingTime count down without further messages.
                _antiAddictionExpiredTime = DateTime.Now.AddSeconds(msg.AntiAddictionRemainingTime);
                // Warnings run only when anti-addiction is enabled and the player is a verified
                // minor. Unverified players and adults never arm the timer at this point.
                if (LiveController.Instance.ClientConfig.EnabledAntiAddiction && IsRealName && !IsAdult)
                {
                    _antiAddictionWarningTimer.Active = true;
                }
                SaveAccount();
            }

            // OnLogin fires on every login response, success or failure, after the state has been
            // updated.
            OnLogin?.Invoke(this, msg.ErrorCode);
        }

        /// <summary>
        /// 实名认证应答
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleAuthenticateRealNameRspMsg(INetClientService service, NetPackage package)
        {
            AuthenticateRealNameRspMsg msg = package.GetMessage<AuthenticateRealNameRspMsg>();
            if (msg.ErrorCode == ErrorCodes.OK)
            {
                IsRealName = msg.IsRealName;
                Age = msg.Age;
                _antiAddictionExpiredTime = DateTime.Now.AddSeconds(msg.AntiAddictionRemainingTime);
                // Unlike the login path, this arms the timer without testing IsRealName. It
                // depends only on anti-addiction being enabled and IsAdult for the newly received
                // Age.
                if (LiveController.Instance.ClientConfig.EnabledAntiAddiction && !IsAdult)
                {
                    _antiAddictionWarningTimer.Active = true;
                }
            }

            // The server's message text is passed to the callback whatever the error code.
            OnAuthenticateRealName?.Invoke(this, msg.ErrorCode, msg.Message);
        }

        /// <summary>
        /// 修改密码应答
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleModifyPasswordRspMsg(INetClientService service, NetPackage package)
        {
            ModifyPasswordRspMsg msg = package.GetMessage<ModifyPasswordRspMsg>();
            if (msg.ErrorCode == ErrorCodes.OK)
            {
                SaveAccount();
            }
            OnModifyPassword?.Invoke(this, msg.ErrorCode);
        }

        /// <summary>
        /// 保存账户
        /// </summary>
        private void SaveAccount()
        {
            // This is called only from response handlers after an OK result, so a failed attempt
            // never overwrites the saved credentials.
            PlayerPrefs.SetString(KeyAccount, Account);
            PlayerPrefs.SetString(KeyPassword, Password);
        }

        /// <summary>
        /// 加载账户
        /// </summary>
        private void LoadAccount()
        {
            // A missing key yields an empty string, never null.
            Account = PlayerPrefs.GetString(KeyAccount, string.Empty);
            Password = PlayerPrefs.GetString(KeyPassword, string.Empty);
        }

        /// <summary>
        /// 在未成年不能登录时间段中
        /// </summary>
        /// <returns></returns>
        private bool InUnderageCannotLoginTimeRanges()
        {
            // Estimates the current server time as the login timestamp plus the local UTC time
            // elapsed since it arrived; for example, 12:00:00 at login plus 90 s gives 12:01:30.
            // Any returns false when no ranges are configured.
            DateTime now = ServerTime.Add(DateTime.UtcNow - _serverTimestampLocalTime);
            return _misc.UnderageCannotLoginTimeRanges.Any(i => i.In(now.Hour, now.Minute, now.Second));
        }
    }
}
