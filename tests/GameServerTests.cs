using Common;
using GameServer;
using Models;
using Models.Msgs;
using Network;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The server stand-in in-process on a free loopback port, with the client's NetClientServiceManager connected to its agent.
    /// </summary>
    public sealed class GameServerFixture : IDisposable
    {
        public Server Server { get; }

        public GameServerFixture()
        {
            // Port 0 lets the OS pick a free port; the resources folder is the same one AppFixture
            // uses.
            Server = Server.Start(new ServerSettings { Port = 0, ResourcesDir = Resources() });
            var manager = Singleton<NetClientServiceManager>.Instance;
            bool connected = false;
            Action<NetClientServiceManager> onConnected = m => connected = true;
            manager.Start();
            // Subscribed before Connect and removed once the wait ends, so later connections do
            // not touch the captured local.
            manager.OnConnected += onConnected;
            manager.Connect(Server.AgentUrl);
            // Pump asserts, so a connection not made within 10 s fails the fixture and with it
            // every test in the class.
            GameServerTests.Pump(() => connected);
            manager.OnConnected -= onConnected;
        }

        public void Dispose()
        {
            // The client disconnects before the server stops.
            Singleton<NetClientServiceManager>.Instance.Disconnect();
            Server.Stop();
        }

        private static string Resources([CallerFilePath] string file = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "UI", "Resources"));
        }
    }

    /// <summary>
    /// Shares the App collection with AppCoreTests, so xUnit never runs the two classes in parallel
    /// over the same singletons.
    /// </summary>
    [Collection("App")]
    public class GameServerTests : IClassFixture<GameServerFixture>
    {
        private readonly Server _server;

        public GameServerTests(GameServerFixture fixture)
        {
            _server = fixture.Server;
        }

        /// <summary>Pumps the looper as App.Update does until done or 10 s have passed.</summary>
        internal static void Pump(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 10000)
            {
                // One RunOnce dispatches queued work on the looper, which covers both client
                // replies and the server's HTTP handlers.
                Singleton<MessageLooper>.Instance.RunOnce();
                Thread.Sleep(2);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Both type parameters are structs, so a nullable reply can mark "not yet". Ask takes the
        /// first TRsp that arrives as the answer, so it relies on only one request of that type
        /// being in flight.
        /// </summary>
        private static TRsp Ask<TRsp, TReq>(TReq request) where TRsp : struct where TReq : struct
        {
            var manager = Singleton<NetClientServiceManager>.Instance;
            TRsp? reply = null;
            manager.RegisterHandler<TRsp>((service, package) => reply = package.GetMessage<TRsp>());
            try
            {
                // Fails at once if Send reports that the message was not sent, instead of waiting
                // out the timeout.
                Assert.True(manager.Send(ref request));
                Pump(() => reply.HasValue);
                return reply.Value;
            }
            finally
            {
                // Always unregisters, even after a failed assertion or a timeout, so the next Ask
                // for the same reply type can register its own handler.
                manager.UnregisterHandler<TRsp>();
            }
        }

        private static int Regist(string account, string password, string authCode) =>
            Ask<RegistRspMsg, RegistReqMsg>(new RegistReqMsg { Account = account, Password = password, AuthCode = authCode }).ErrorCode;

        private static LoginRspMsg Login(string account, string password) =>
            Ask<LoginRspMsg, LoginReqMsg>(new LoginReqMsg { Account = account, Password = password });

        private static CreateRoleRspMsg CreateRole(string nickName) =>
            Ask<CreateRoleRspMsg, CreateRoleReqMsg>(new CreateRoleReqMsg { NickName = nickName });

        /// <summary>
        /// The default getter reads the body as a string; callers can pass another, for example one
        /// returning bytes as Base64. task.Result rethrows a failed request wrapped in an
        /// AggregateException.
        /// </summary>
        private string Get(string url, Func<HttpClient, string, Task<string>> get = null)
        {
            using (var http = new HttpClient())
            {
                // The server's HTTP handlers run on the MessageLooper, so the test pumps while it waits.
                var task = (get ?? ((h, u) => h.GetStringAsync(u)))(http, url);
                Pump(() => task.IsCompleted);
                return task.Result;
            }
        }

        [Fact]
        public void NewUser_GetsSmsCode_Registers_LogsIn_CreatesRole()
        {
            var sms = Ask<SendSmsAuthCodeRspMsg, SendSmsAuthCodeReqMsg>(new SendSmsAuthCodeReqMsg { NationCode = "86", Mobile = "13800000001" });
            Assert.Equal(EC.Success, sms.ErrorCode);
            Assert.True(sms.ValidityTime > 0);
            // A malformed nation code and number are refused with TelephoneError.
            Assert.Equal(EC.TelephoneError, Ask<SendSmsAuthCodeRspMsg, SendSmsAuthCodeReqMsg>(new SendSmsAuthCodeReqMsg { NationCode = "+1", Mobile = "555" }).ErrorCode);

            string account = Telephone.Make("86", "13800000001");
            string code = _server.World.SmsCodes[account].Code;
            string password = Hash.Md5("secret");
            // The real code plus one, modulo 1000000 and padded to six digits ("999999" gives
            // "000000", "123456" gives "123457"), is always a different six-digit code.
            Assert.Equal(EC.SmsAuthCodeError, Regist(account, password, ((int.Parse(code) + 1) % 1000000).ToString("D6")));
            Assert.Equal(EC.Success, Regist(account, password, code));
            // A valid code does not allow registering the same account twice.
            Assert.Equal(EC.AccountExists, Regist(account, password, code));

            Assert.Equal(EC.AccountOrPasswordError, Login(account, Hash.Md5("wrong")).ErrorCode);
            // An unknown account gets the same error as a wrong password.
            Assert.Equal(EC.AccountOrPasswordError, Login("86_13900000000", password).ErrorCode);
            var login = Login(account, password);
            Assert.Equal(EC.Success, login.ErrorCode);
            Assert.False(login.IsGuest);
            Assert.False(string.IsNullOrEmpty(login.Token));
            // The login timestamp is in Unix milliseconds and must fall within the last minute.
            Assert.InRange(login.ServerTimestamp, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 60000, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());

            var enter = Ask<EnterGameRspMsg, EnterGameReqMsg>(new EnterGameReqMsg { ServerName = "Game1" });
            Assert.Equal(EC.Success, enter.ErrorCode);
            // A first EnterGame on a new account has no player; CreateRole makes one and refuses a
            // second role, and entering again returns the same player.
            Assert.Null(enter.Player);
            var role = CreateRole("小明");
            Assert.Equal(EC.Success, role.ErrorCode);
            Assert.Equal("小明", role.Player.NickName);
            Assert.Contains(role.Player.HeadIcon, _server.World.HeadIcons);
            Assert.True(role.Player.Coin > 0);
            Assert.Equal(EC.RoleExists, CreateRole("小红").ErrorCode);
            enter = Ask<EnterGameRspMsg, EnterGameReqMsg>(new EnterGameReqMsg { ServerName = "Game1" });
            Assert.Equal(role.Player.UserId, enter.Player.UserId);
            Assert.Equal("小明", enter.Player.NickName);
        }

        [Fact]
        public void GuestAccount_PasswordAndNickNameRules()
        {
            string password = Hash.Md5("pass1"), newPassword = Hash.Md5("pass2");
            Assert.Equal(EC.AccountTooShort, Regist("ab", password, ""));
            Assert.Equal(EC.AccountContainsInvalidChar, Regist("86_138", password, ""));
            // Passwords elsewhere are MD5 hex strings; "123" checks the minimum length.
            Assert.Equal(EC.PasswordTooShort, Regist("guest01", "123", ""));
            Assert.Equal(EC.Success, Regist("guest01", password, ""));
            Assert.True(Login("guest01", password).IsGuest);

            var modify = new ModifyPasswordReqMsg { Account = "guest01", OldPassword = Hash.Md5("x"), NewPassword = newPassword };
            Assert.Equal(EC.OldPasswordError, Ask<ModifyPasswordRspMsg, ModifyPasswordReqMsg>(modify).ErrorCode);
            modify.OldPassword = password;
            // The reply carries the new password, and after the change only the new one logs in.
            Assert.Equal(newPassword, Ask<ModifyPasswordRspMsg, ModifyPasswordReqMsg>(modify).Password);
            Assert.Equal(EC.AccountOrPasswordError, Login("guest01", password).ErrorCode);
            Assert.Equal(EC.Success, Login("guest01", newPassword).ErrorCode);

            Assert.Equal(EC.InvalidArg, CreateRole(" ").ErrorCode);
            // Seventeen characters is over the nickname limit; a banned keyword or an inner space
            // gives NickNameContainsInvalidChar.
            Assert.Equal(EC.NickNameTooLong, CreateRole(new string('名', 17)).ErrorCode);
            Assert.Equal(EC.NickNameContainsInvalidChar, CreateRole("我爱" + _server.World.IllegalKeywords[0]).ErrorCode);
            Assert.Equal(EC.NickNameContainsInvalidChar, CreateRole("a b").ErrorCode);
        }

        [Fact]
        public void AuthenticateRealName_TakesAgeFromIdCard()
        {
            string password = Hash.Md5("pass1");
            // The birth year is ten years before the current year and the birthday is 1 January,
            // so the age is exactly 10 whatever day the test runs.
            string child = $"110101{DateTime.Today.Year - 10}0101123X";
            Assert.Equal(EC.Success, Regist("minor01", password, ""));
            Login("minor01", password);
            // The birth-date part of this ID card has month 13, and the request fails.
            var real = new AuthenticateRealNameReqMsg { Name = "张三", IdCard = "110101200013011234" };
            Assert.Equal(EC.AuthenticateRealNameFail, Ask<AuthenticateRealNameRspMsg, AuthenticateRealNameReqMsg>(real).ErrorCode);
            real.IdCard = child;
            var rsp = Ask<AuthenticateRealNameRspMsg, AuthenticateRealNameReqMsg>(real);
            Assert.True(rsp.IsRealName);
            Assert.Equal(10, rsp.Age);
            // A minor gets anti-addiction time between 1 second and 90 minutes.
            Assert.InRange(rsp.AntiAddictionRemainingTime, 1, 90 * 60);
            Assert.Equal(EC.CannotRepeatAuthenticateRealName, Ask<AuthenticateRealNameRspMsg, AuthenticateRealNameReqMsg>(real).ErrorCode);

            Assert.Equal(EC.Success, Regist("adult01", password, ""));
            Login("adult01", password);
            // An ID card already bound to one account cannot be used for another.
            Assert.Equal(EC.IdCardExists, Ask<AuthenticateRealNameRspMsg, AuthenticateRealNameReqMsg>(real).ErrorCode);
            real.IdCard = "110101199001011234";
            Assert.True(Ask<AuthenticateRealNameRspMsg, AuthenticateRealNameReqMsg>(real).Age >= AgeHelper.MinAdultAge);
            // The age is kept on the account and comes back on a later login.
            Assert.Equal(10, Login("minor01", password).Age);
        }

        [Fact]
        public void RealName_OnlyTheQuietFormOfTheAccountIsVouched_EmptyFieldsRefused_MessageSaysWhatWasWrong()
        {
            string password = Hash.Md5("pass1");
            Assert.Equal(EC.Success, Regist("vouch01", password, ""));
            Login("vouch01", password);
            // An empty or null name or card, including one side equal to the account, is refused
            // with the same message.
            foreach (var (name, idCard) in new[] { ("", ""), ("vouch01", ""), ("", "vouch01"), ("张三", null) })
            {
                var refused = Ask<AuthenticateRealNameRspMsg, AuthenticateRealNameReqMsg>(new AuthenticateRealNameReqMsg { Name = name, IdCard = idCard });
                Assert.Equal((EC.AuthenticateRealNameFail, "姓名和身份证号不能为空", false), (refused.ErrorCode, refused.Message, refused.IsRealName));
            }
            var invalid = Ask<AuthenticateRealNameRspMsg, AuthenticateRealNameReqMsg>(new AuthenticateRealNameReqMsg { Name = "张三", IdCard = "110101" });
            Assert.Equal((EC.AuthenticateRealNameFail, "身份证号无效"), (invalid.ErrorCode, invalid.Message));
            // Only a name and an ID card both equal to the account are vouched as an adult.
            var vouched = Ask<AuthenticateRealNameRspMsg, AuthenticateRealNameReqMsg>(new AuthenticateRealNameReqMsg { Name = "vouch01", IdCard = "vouch01" });
            Assert.True(vouched.ErrorCode == EC.Success && vouched.IsRealName && vouched.Age >= AgeHelper.MinAdultAge);
        }

        [Fact]
        public void Login_RealNamedMinorInsideTheCurfewOfMisc_RefusedWith118_OnlyUnderAntiAddiction()
        {
            string password = Hash.Md5("pass1");
            Assert.Equal(EC.Success, Regist("curfew01", password, ""));
            Login("curfew01", password);
            var real = new AuthenticateRealNameReqMsg { Name = "李四", IdCard = $"110101{DateTime.Today.Year - 12}0315123X" };
            Assert.Equal(12, Ask<AuthenticateRealNameRspMsg, AuthenticateRealNameReqMsg>(real).Age);
            var misc = _server.World.Misc;
            var curfew = misc.UnderageCannotLoginTimeRanges;
            var now = DateTime.Now.TimeOfDay;
            var minute = TimeSpan.FromMinutes(1);
            // Replaces the shared curfew with a two-minute window around now; the finally block
            // restores it for the other tests.
            misc.UnderageCannotLoginTimeRanges = new[] { new RangeTimeSpan { MinValue = now - minute, MaxValue = now + minute } };
            try
            {
                var login = new LoginReqMsg { Account = "curfew01", Password = password, EnabledAntiAddiction = true };
                Assert.Equal(EC.InUnderageCannotLoginTimeRanges, Ask<LoginRspMsg, LoginReqMsg>(login).ErrorCode);
                // The Login helper does not set EnabledAntiAddiction, and without it the curfew is
                // not applied.
                Assert.Equal(EC.Success, Login("curfew01", password).ErrorCode);
                Assert.Equal(EC.Success, Regist("curfew02", password, ""));
                Login("curfew02", password);
                Ask<AuthenticateRealNameRspMsg, AuthenticateRealNameReqMsg>(new AuthenticateRealNameReqMsg { Name = "curfew02", IdCard = "curfew02" });
                // The vouched adult passes the curfew even with anti-addiction on.
                Assert.Equal(EC.Success, Ask<LoginRspMsg, LoginReqMsg>(new LoginReqMsg { Account = "curfew02", Password = password, EnabledAntiAddiction = true }).ErrorCode);
                // Moves the window to start one minute ahead, so the minor is no longer inside it.
                misc.UnderageCannotLoginTimeRanges = new[] { new RangeTimeSpan { MinValue = now + minute, MaxValue = now + minute + minute } };
                Assert.Equal(EC.Success, Ask<LoginRspMsg, LoginReqMsg>(login).ErrorCode);
            }
            finally
            {
                misc.UnderageCannotLoginTimeRanges = curfew;
            }
        }

        [Fact]
        public void LiveConfig_Manifest_AndBundles_AnswerWhatTheClientParses()
        {
            var config = JObject.Parse(Get(_server.LiveConfigUrl));
            Assert.True((bool)config["IsRunning"]);
            Assert.Equal("1.0.0", (string)config["Version"]);
            Assert.Equal(_server.AgentUrl, (string)config["AgentUrls"][0]);
            Assert.NotEmpty((string)config["GameNotices"][0]["Content"]);
            Assert.False((bool)config["EnabledAntiAddiction"]);

            // The platform folder is ResourceUrl plus the trimmed contents of Platform.txt.
            string platformDir = (string)config["ResourceUrl"] + "/" + File.ReadAllText(Path.Combine(_server.Settings.ResourcesDir, "Platform.txt")).Trim();
            var manifest = JObject.Parse(Get(platformDir + "/manifest.json"));
            // m_Keys and m_Values are parallel arrays, so the index of "config" finds its details.
            int configIndex = manifest["m_Keys"].Select(k => (string)k).ToList().IndexOf("config");
            var details = manifest["m_Values"][configIndex];
            Assert.Equal("config", (string)details["FileName"]);

            // Get returns a string, so the bundle's bytes travel as Base64 and are decoded back
            // unchanged.
            string body = Get(platformDir + "/config", async (h, u) => Convert.ToBase64String(await h.GetByteArrayAsync(u)));
            byte[] zip = Convert.FromBase64String(body);
            // The lower-case hex MD5 of the downloaded zip must equal the manifest hash.
            Assert.Equal((string)details["Hash"], Convert.ToHexString(MD5.HashData(zip)).ToLowerInvariant());
            using (var archive = new ZipArchive(new MemoryStream(zip)))
            {
                Assert.Contains(archive.Entries, e => e.FullName == "Assets/Resources/Config/Misc.json");
                // The bundle must hold Misc.json and leave out the Live folder and the Platform
                // file.
                Assert.DoesNotContain(archive.Entries, e => e.FullName.Contains("Live/") || e.FullName.Contains("Platform."));
            }
        }

        [Fact]
        public void Ping_EchoesTimestamp()
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            // The reply must echo the sent millisecond timestamp exactly.
            Assert.Equal(now, Ask<PingRspMsg, PingReqMsg>(new PingReqMsg { Timestamp = now }).Timestamp);
        }
    }
}
