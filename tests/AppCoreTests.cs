using AppCore;
using AppCore.Controllers;
using Common;
using GameServer;
using MessagePack;
using Models;
using Network;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// App.Start and App.DeferredStart on the shipped data with the engine stand-in, as LiveStartup runs them, and the server stand-in on a free loopback port.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        /// <summary>Reads &lt;dir&gt;/&lt;path&gt;.&lt;ext&gt; as a TextAsset, as the UI's loader reads the bundles.</summary>
        private sealed class FolderLoader : AppCore.Common.IResourceLoader
        {
            /// <summary>
            /// Absolute resources root; asset paths are joined to it unchanged.
            /// </summary>
            public string Dir;

            public T Load<T>(string assetPath) where T : UnityEngine.Object => Load(assetPath, typeof(T)) as T;

            /// <summary>
            /// Ignores typeInfo and always returns a TextAsset with the first file whose name is
            /// the path plus any extension, so "Config/Misc" finds Config/Misc.json; no match gives
            /// null, and the generic overload also gives null when T cannot hold a TextAsset.
            /// </summary>
            public UnityEngine.Object Load(string assetPath, Type typeInfo)
            {
                // DefineManager scans every loaded assembly; this one's [Define] (CommonTests) has no shipped table.
                if (assetPath == "Config/TestThingDefines")
                {
                    return new TextAsset("[]");
                }
                string path = Path.Combine(Dir, assetPath);
                string file = Directory.GetFiles(Path.GetDirectoryName(path), Path.GetFileName(path) + ".*").FirstOrDefault();
                return file == null ? null : new TextAsset(File.ReadAllText(file));
            }
        }

        public Server Server { get; }
        /// <summary>
        /// Fresh per fixture and removed with its contents in Dispose, so saved preferences never
        /// carry over between runs.
        /// </summary>
        private readonly string _dataPath = Directory.CreateTempSubdirectory("appcore-tests-").FullName;

        public AppFixture()
        {
            string resources = ResourcesDir();
            // Set before App.Start so that anything Start reads from the environment already sees
            // the temp directory.
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", _dataPath);
            Resources.RootPath = resources;
            App.Instance.Start();
            // Installed between Start and DeferredStart, so only DeferredStart and later loads go
            // through FolderLoader.
            AppCore.Common.ResourceLoader.Instance.SetLoader(new FolderLoader { Dir = resources });
            App.Instance.DeferredStart();
            // Port 0 lets the OS choose a free port; tests read the real one from Server.Port.
            Server = Server.Start(new ServerSettings { Port = 0, ResourcesDir = resources });
        }

        public void Dispose()
        {
            // Exits the app before stopping the server, then deletes the temp data, including any
            // prefs written during the tests.
            App.Instance.Exit();
            Server.Stop();
            Directory.Delete(_dataPath, true);
        }

        /// <summary>
        /// CallerFilePath is filled in at compile time with this source file's path, so the folder
        /// resolves to tests/../UI/Resources in the source tree whatever the working directory is.
        /// </summary>
        private static string ResourcesDir([CallerFilePath] string file = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "UI", "Resources"));
        }
    }

    [Collection("App")]
    public partial class AppCoreTests : IClassFixture<AppFixture>
    {
        /// <summary>A phone platform: no guest register, logs in with account and password.</summary>
        private sealed class PhonePlatform : IPlatform
        {
            /// <summary>
            /// All flags default to false, so guest registration is off and logins go straight to
            /// AuthController with the account and password.
            /// </summary>
            public int Id { get; set; }
            public bool IsThirdLogin { get; set; }
            public bool IsQuietAuthenticateRealName { get; set; }
            public bool EnabledGuestRegist { get; set; }
            public void Init() { }
            public void Uninit() { }
            public int Login(string account = "", string password = "") => AuthController.Instance.Login(account, password);
            public int AuthenticateRealName(string name = "", string idCard = "") => AuthController.Instance.AuthenticateRealName(name, idCard);
        }

        private readonly Server _server;

        public AppCoreTests(AppFixture fixture)
        {
            _server = fixture.Server;
        }

        /// <summary>Runs frames as AppLauncher.Update and the engine do, until done or the time is up.</summary>
        private static void Pump(Func<bool> until, double seconds = 10)
        {
            // Each frame runs one App.Update and one EngineLoop.Step, then sleeps 2 ms. The
            // condition is checked again after the loop, so a timeout fails the test, while a
            // condition that turns true at the last moment passes.
            var watch = Stopwatch.StartNew();
            while (!until() && watch.Elapsed.TotalSeconds < seconds)
            {
                App.Instance.Update();
                EngineLoop.Step();
                Thread.Sleep(2);
            }
            Assert.True(until());
        }

        [Fact]
        public void StartAndDeferredStart_StartEveryManagerOnShippedData()
        {
            // Platform 0 and no player mean the shipped config was used and nothing was restored
            // from an earlier session.
            Assert.Equal(0, LiveController.Instance.Config.PlatformId);
            Assert.NotEmpty(MapManager.Instance.Maps);
            Assert.NotEmpty(NameLibrary.Instance.RandName());
            Assert.NotEmpty(HeadIconLibrary.Instance.HeadIcons);
            Assert.True(DivisionManager.Instance.DivisionCount > 0);
            Assert.NotEmpty(ScoreManager.Instance.ScoreTable);
            Assert.Null(PlayerManager.Instance.MyPlayer);
        }

        [Fact]
        public void GeneratedResolverTypes_RoundTripThroughDefaultOptions()
        {
            // Reads the generated resolver's private type-to-index table by reflection, so every
            // type it can format is covered without listing them by hand.
            var helper = typeof(App).Assembly.GetType("AppCore.Resolvers.GeneratedResolverGetFormatterHelper");
            var lookup = (IDictionary<Type, int>)helper.GetField("lookup", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var standard = MessagePackSerializerOptions.Standard.WithCompression(MessagePackCompression.Lz4Block);
            int messages = 0;
            foreach (var type in lookup.Keys)
            {
                // Arrays are made empty with their own rank (int[,] gives a 0×0 array); other
                // types need a parameterless constructor or must be value types, and the rest are
                // skipped.
                object value = type.IsArray ? Array.CreateInstance(type.GetElementType(), new int[type.GetArrayRank()])
                    : type.IsValueType || type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : null;
                if (value == null)
                {
                    continue;
                }
                byte[] bytes = MessagePackSerializer.Serialize(type, value);
                // Round trip with default options: serialize, deserialize, serialize again, and
                // the bytes must match.
                Assert.True(bytes.SequenceEqual(MessagePackSerializer.Serialize(type, MessagePackSerializer.Deserialize(type, bytes))), type.FullName);
                if (type.GetCustomAttribute<NetMessageAttribute>() != null)
                {
                    messages++;
                    // Net messages must also survive the Lz4Block-compressed standard options, and
                    // more than 100 of them must be found, so an empty table cannot pass.
                    Assert.True(bytes.SequenceEqual(MessagePackSerializer.Serialize(type, MessagePackSerializer.Deserialize(type, bytes, standard), standard)), type.FullName);
                }
            }
            Assert.True(messages > 100);
        }

        [Fact]
        public void Account_Register_Login_Password_RealName_EnterGame_CreateRole_Ping()
        {
            var auth = AuthController.Instance;
            var live = LiveController.Instance;
            // Swaps the default port in the configured URL for the fixture server's port; this
            // only works if the URL contains ":<DefaultPort>/".
            live.Config.ServerUrl = live.Config.ServerUrl.Replace($":{ServerSettings.DefaultPort}/", $":{_server.Port}/");
            live.Request();
            Pump(() => live.ClientConfig != null);
            Assert.Equal(_server.AgentUrl, live.AgentUrl);
            NetClientServiceManager.Instance.Connect(live.AgentUrl);
            Pump(() => NetClientServiceManager.Instance.Connected);
            PlatformManager.Instance.CurrentPlatform = new PhonePlatform();

            // One list for every auth callback, in order of arrival, so each Pump waits for a
            // count and the final assertion checks the whole sequence.
            var codes = new List<int>();
            Action<AuthController, int> add = (a, error) => codes.Add(error);
            auth.OnSendSmsAuthCode += (a, error, validity) => codes.Add(error);
            auth.OnRegist += add;
            auth.OnLogin += add;
            auth.OnModifyPassword += add;
            auth.OnAuthenticateRealName += (a, error, message) => codes.Add(error);
            int pings = 0;
            NetPinger.Instance.OnTimeChanged += p => pings++;
            string account = Telephone.Make("86", "13800000002"), password = Hash.Md5("secret"), newPassword = Hash.Md5("secret2");
            Func<string> smsCode = () => _server.World.SmsCodes[account].Code;

            // Registering with an empty SMS code before any code was sent is refused at once,
            // through the return value, with no callback.
            Assert.Equal(ErrorCodes.SmsAuthCodePrecondition, auth.Regist(account, password, ""));
            Assert.Equal(ErrorCodes.OK, auth.SendSmsAuthCode("86", "13800000002"));
            Pump(() => codes.Count == 1);
            Assert.Equal(ErrorCodes.OK, auth.Regist(account, password, smsCode()));
            // Registration raises two callbacks here, which is why the count goes from 1 to 3.
            Pump(() => codes.Count == 3);
            Assert.False(string.IsNullOrEmpty(auth.Token));
            Assert.Equal(account, PlayerPrefs.GetString("Account"));
            Pump(() => pings > 0);

            auth.SendSmsAuthCode("86", "13800000002");
            Pump(() => codes.Count == 4);
            auth.ModifyPassword(account, "", newPassword, smsCode());
            Pump(() => codes.Count == 5);
            Assert.Equal(newPassword, PlayerPrefs.GetString("Password"));
            // The old password after the change must fail; this is the sixth code,
            // AccountOrPasswordError.
            auth.Login(account, password);
            Pump(() => codes.Count == 6);
            // The login with the saved credentials and the real-name request go out without a pump
            // between them, so one wait for eight codes covers both replies.
            auth.Login(PlayerPrefs.GetString("Account"), PlayerPrefs.GetString("Password"));
            auth.AuthenticateRealName("张三", "110101199001011234");
            Pump(() => codes.Count == 8);
            Assert.Equal(new[] { EC.Success, EC.Success, EC.Success, EC.Success, EC.Success, EC.AccountOrPasswordError, EC.Success, EC.Success }, codes);
            Assert.True(auth.IsRealName && auth.IsAdult);

            var player = PlayerController.Instance;
            var playerCodes = new List<int>();
            player.OnEnterGame += (p, error) => playerCodes.Add(error);
            player.OnCreateRole += (p, error) => playerCodes.Add(error);
            player.EnterGame("Game1");
            // EnterGame on a fresh account succeeds but leaves MyPlayer null until CreateRole.
            Pump(() => playerCodes.Count == 1);
            Assert.Null(PlayerManager.Instance.MyPlayer);
            string name = NameLibrary.Instance.RandName();
            player.CreateRole(name);
            Pump(() => playerCodes.Count == 2);
            Assert.Equal(new[] { EC.Success, EC.Success }, playerCodes);
            Assert.Equal(name, PlayerManager.Instance.MyPlayer.NickName);
            Assert.Equal("Game1", PlayerPrefs.GetString("ServerName"));
        }
    }
}
