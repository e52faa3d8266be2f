// Stand-in for the game server: the start and account exchanges (SMS code, register, login, password, real name, role, ping).
using System;
using System.Globalization;
using System.Linq;
using Common;
using Models;
using Models.Msgs;

namespace GameServer
{
    public class AccountHandlers
    {
        private const int SmsCodeValiditySeconds = 300;
        private const int StartCoin = 1000;
        private const int StartDiamond = 100;

        private readonly Server _server;
        private World World => _server.World;

        public AccountHandlers(Server server)
        {
            _server = server;
            var agent = server.Agent;
            agent.OnClosed += Logout;
            agent.On<SendSmsAuthCodeReqMsg>(SendSmsAuthCode, false);
            agent.On<RegistReqMsg>((s, m) => s.Send(new RegistRspMsg { ErrorCode = Regist(m) }), false);
            agent.On<LoginReqMsg>(Login, false);
            agent.On<ModifyPasswordReqMsg>(ModifyPassword, false);
            agent.On<PingReqMsg>((s, m) => s.Send(new PingRspMsg { Timestamp = m.Timestamp }), false);
            agent.On<AuthenticateRealNameReqMsg>(AuthenticateRealName);
            agent.On<UpdateTokenReqMsg>((s, m) => s.Send(new UpdateTokenRspMsg { ErrorCode = EC.Success, Token = s.Token = NewToken() }));
            agent.On<EnterGameReqMsg>((s, m) =>
            {
                s.Send(new EnterGameRspMsg { ErrorCode = EC.Success, Player = s.Player });
                if (s.Player != null)
                {
                    World.OnEnterGame?.Invoke(s);
                }
            });
            agent.On<CreateRoleReqMsg>(CreateRole);
            agent.On<LeaveGameReqMsg>((s, m) => s.Send(new LeaveGameRspMsg { ErrorCode = EC.Success }));
            // 本服没有平台命令：原样回带命令名，报参数错误。
            agent.On<PlatformExecuteCommandReqMsg>((s, m) => s.Send(new PlatformExecuteCommandRspMsg { ErrorCode = EC.InvalidArg, Command = m.Command }));
        }

        private void SendSmsAuthCode(Session s, SendSmsAuthCodeReqMsg m)
        {
            if (!Telephone.CheckNationCode(m.NationCode ?? "") || !Telephone.CheckMobile(m.Mobile ?? ""))
            {
                s.Send(new SendSmsAuthCodeRspMsg { ErrorCode = EC.TelephoneError });
                return;
            }
            string phone = Telephone.Make(m.NationCode, m.Mobile);
            var code = new SmsCode { Code = World.Random.Next(1000000).ToString("D6"), ExpiredTime = DateTime.Now.AddSeconds(SmsCodeValiditySeconds) };
            World.SmsCodes[phone] = code;
            Logger.Instance.LogInfo("SMS code for {0}: {1} (valid {2} s)", phone, code.Code, SmsCodeValiditySeconds);
            s.Send(new SendSmsAuthCodeRspMsg { ErrorCode = EC.Success, ValidityTime = SmsCodeValiditySeconds });
        }

        /// <summary>With a code the account is a phone account ("86_mobile"); without, a guest account of letters and digits.</summary>
        private int Regist(RegistReqMsg m)
        {
            bool guest = string.IsNullOrEmpty(m.AuthCode);
            if (guest && !_server.Settings.EnabledGuestRegist)
            {
                return EC.CannotEnableGuestRegist;
            }
            int error = guest ? CheckAccountName(m.Account ?? "") : Telephone.Parse(m.Account, out _, out _) ? EC.Success : EC.TelephoneError;
            if (error == EC.Success)
            {
                error = CheckPassword(m.Password);
            }
            if (error == EC.Success && World.Accounts.ContainsKey(m.Account))
            {
                error = EC.AccountExists;
            }
            if (error == EC.Success && !guest)
            {
                error = UseSmsCode(m.Account, m.AuthCode);
            }
            if (error == EC.Success)
            {
                World.Accounts.Add(m.Account, new Account { Name = m.Account, Password = m.Password, IsGuest = guest });
                Logger.Instance.LogInfo("registered {0}", m.Account);
            }
            return error;
        }

        /// <summary>A third-party login (a validation key from the platform, no password) takes the account by its id, made on first use; the platform's sign-in service is not asked.</summary>
        private void Login(Session s, LoginReqMsg m)
        {
            bool thirdParty = !string.IsNullOrEmpty(m.Validation) && string.IsNullOrEmpty(m.Password) && !string.IsNullOrEmpty(m.Account);
            if (thirdParty && !World.Accounts.ContainsKey(m.Account))
            {
                World.Accounts.Add(m.Account, new Account { Name = m.Account, Password = m.Password });
                Logger.Instance.LogInfo("third-party account {0} (platform {1})", m.Account, m.PlatformId);
            }
            if (!World.Accounts.TryGetValue(m.Account ?? "", out var account) || account.Password != m.Password)
            {
                s.Send(new LoginRspMsg { ErrorCode = EC.AccountOrPasswordError });
                return;
            }
            Logout(s);
            if (World.Online.TryGetValue(account.Name, out var other))
            {
                // 顶号：旧连接下线。
                Logout(other);
                other.Connection.Disconnect();
            }
            s.Account = account;
            s.LoginTime = DateTime.Now;
            s.OperatingSystem = m.OperatingSystem;
            long remaining = RemainingSeconds(s);
            var now = DateTime.Now;
            // 未成年人的禁玩时段取自 Misc.json。
            bool curfew = account.IsRealName && !AgeHelper.IsAdult(account.Age) && World.Misc.UnderageCannotLoginTimeRanges.Any(r => r.In(now.Hour, now.Minute, now.Second));
            if (m.EnabledAntiAddiction && (remaining <= 0 || curfew))
            {
                s.Account = null;
                s.Send(new LoginRspMsg { ErrorCode = remaining <= 0 ? EC.AntiAddictionExpired : EC.InUnderageCannotLoginTimeRanges });
                return;
            }
            s.Token = NewToken();
            World.Online[account.Name] = s;
            Logger.Instance.LogInfo("login {0}", account.Name);
            s.Send(new LoginRspMsg
            {
                ErrorCode = EC.Success,
                ServerTimestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                IsGuest = account.IsGuest,
                Token = s.Token,
                IsRealName = account.IsRealName,
                Age = account.Age,
                AntiAddictionRemainingTime = remaining,
            });
        }

        private void Logout(Session s)
        {
            var account = s.Account;
            if (account != null)
            {
                account.PlayedSeconds += (DateTime.Now - s.LoginTime).TotalSeconds;
                World.Online.Remove(account.Name);
                s.Account = null;
            }
        }

        /// <summary>Forgotten password: an SMS code for the phone account; otherwise the old password.</summary>
        private void ModifyPassword(Session s, ModifyPasswordReqMsg m)
        {
            int error = World.Accounts.TryGetValue(m.Account ?? "", out var account) ? CheckPassword(m.NewPassword) : EC.AccountOrPasswordError;
            if (error == EC.Success)
            {
                error = !string.IsNullOrEmpty(m.AuthCode) ? UseSmsCode(account.Name, m.AuthCode) : account.Password == m.OldPassword ? EC.Success : EC.OldPasswordError;
            }
            if (error == EC.Success)
            {
                account.Password = m.NewPassword;
            }
            s.Send(new ModifyPasswordRspMsg { ErrorCode = error, Password = error == EC.Success ? m.NewPassword : null });
        }

        /// <summary>
        /// 18-digit ID card, digits 7-14 the birth date; the account's own name with an ID card (the account again, or the QQ open key)
        /// comes from a quiet platform that vouches for its user (adult). Message tells what was wrong.
        /// </summary>
        private void AuthenticateRealName(Session s, AuthenticateRealNameReqMsg m)
        {
            var account = s.Account;
            int error = EC.Success;
            string message = "实名认证成功";
            int age = AgeHelper.MinAdultAge;
            DateTime birthday;
            if (account.IsRealName)
            {
                error = EC.CannotRepeatAuthenticateRealName;
                message = "账号已实名认证";
            }
            else if (string.IsNullOrEmpty(m.IdCard) || m.Name != account.Name)
            {
                if (string.IsNullOrWhiteSpace(m.Name) || string.IsNullOrEmpty(m.IdCard))
                {
                    error = EC.AuthenticateRealNameFail;
                    message = "姓名和身份证号不能为空";
                }
                else if (m.IdCard.Length != 18 || !m.IdCard.Take(17).All(char.IsAsciiDigit)
                    || !(char.IsAsciiDigit(m.IdCard[17]) || m.IdCard[17] == 'X' || m.IdCard[17] == 'x')
                    || !DateTime.TryParseExact(m.IdCard.Substring(6, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birthday) || birthday > DateTime.Today)
                {
                    error = EC.AuthenticateRealNameFail;
                    message = "身份证号无效";
                }
                else if (World.Accounts.Values.Any(a => a.IdCard == m.IdCard))
                {
                    error = EC.IdCardExists;
                    message = "身份证号已用于另一个账号";
                }
                else
                {
                    age = AgeHelper.GetAgeByBirthday(birthday);
                }
            }
            if (error == EC.Success)
            {
                account.IsRealName = true;
                account.IdCard = m.IdCard;
                account.Age = age;
            }
            s.Send(new AuthenticateRealNameRspMsg
            {
                ErrorCode = error,
                IsRealName = account.IsRealName,
                Age = account.Age,
                AntiAddictionRemainingTime = RemainingSeconds(s),
                Message = message,
            });
        }

        private void CreateRole(Session s, CreateRoleReqMsg m)
        {
            string name = m.NickName?.Trim() ?? "";
            int error = s.Player != null ? EC.RoleExists : World.CheckNickName(name);
            if (error == EC.Success)
            {
                var player = new Player
                {
                    SyncId = World.NewSyncId(),
                    UserId = World.NewUserId(),
                    NickName = name,
                    HeadIcon = World.HeadIcons.Length > 0 ? World.HeadIcons[World.Random.Next(World.HeadIcons.Length)] : string.Empty,
                    Sex = (Sex)World.Random.Next(2),
                    Age = s.Account.Age,
                    Coin = StartCoin,
                    Diamond = StartDiamond,
                    FreeModifyTimesOfNickName = 1,
                    Settings = "{}",
                };
                s.Account.Player = player;
                World.Players.Add(player.UserId, player);
                Logger.Instance.LogInfo("role {0} ({1}) for {2}", player.UserId, name, s.Account.Name);
            }
            s.Send(new CreateRoleRspMsg { ErrorCode = error, Player = error == EC.Success ? s.Player : null });
            if (error == EC.Success)
            {
                World.OnRoleCreated?.Invoke(s);
            }
        }

        /// <summary>Play time left today for a real-named minor; others are not limited.</summary>
        private long RemainingSeconds(Session s)
        {
            var account = s.Account;
            if (!account.IsRealName || AgeHelper.IsAdult(account.Age))
            {
                return int.MaxValue;
            }
            if (account.PlayDay != DateTime.Today)
            {
                account.PlayDay = DateTime.Today;
                account.PlayedSeconds = 0;
            }
            return Math.Max(0, (long)(_server.Settings.MinorDailyMinutes * 60) - (long)(account.PlayedSeconds + (DateTime.Now - s.LoginTime).TotalSeconds));
        }

        private static int CheckAccountName(string name)
        {
            return name.Length < 4 ? EC.AccountTooShort
                : name.Length > 20 ? EC.AccountTooLong
                : !name.All(char.IsAsciiLetterOrDigit) ? EC.AccountContainsInvalidChar
                : EC.Success;
        }

        private static int CheckPassword(string password)
        {
            return (password ?? "").Length < 6 ? EC.PasswordTooShort : password.Length > 64 ? EC.PasswordTooLong : EC.Success;
        }

        private int UseSmsCode(string phone, string code)
        {
            if (!World.SmsCodes.TryGetValue(phone, out var sms) || sms.Code != code || sms.ExpiredTime < DateTime.Now)
            {
                return EC.SmsAuthCodeError;
            }
            World.SmsCodes.Remove(phone);
            return EC.Success;
        }

        private static string NewToken() => Guid.NewGuid().ToString("N");
    }
}
