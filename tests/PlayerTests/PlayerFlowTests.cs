using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The player's own start, once for this test process: the server stand-in on a free port, the scenes, the login view.
    public class PlayerApp : IDisposable
    {
        public readonly Server Server;
        public readonly string ResourcesDir;
        readonly string _temp = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));
        string _lobby;

        public PlayerApp()
        {
            var repo = Source();
            while (!File.Exists(Path.Combine(repo, "Game.sln"))) repo = Path.GetDirectoryName(repo);
            ResourcesDir = Path.Combine(repo, "UI", "Resources");
            Server = Server.Start(new ServerSettings { Port = 0, ResourcesDir = ResourcesDir });
            // The built-in resources, with the live-config URL pointing at this server's port.
            Directory.CreateDirectory(Path.Combine(_temp, "Resources", "Live"));
            File.Copy(Path.Combine(ResourcesDir, "Platform.txt"), Path.Combine(_temp, "Resources", "Platform.txt"));
            File.WriteAllText(Path.Combine(_temp, "Resources", "Live", "LiveConfig.json"),
                "{\"PlatformId\": 0, \"ServerUrl\": \"" + Server.HttpUrl + "/live/config?platform={0}&os={1}\"}");
            UnityEngine.Resources.RootPath = Path.Combine(_temp, "Resources");
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(_temp, "data"));
            UnityPlayer.Player.Boot();
            Run("views", "[UILoginView]");
        }

        // Registers a phone account through the login views (once) and returns the lobby as first shown.
        public string Lobby()
        {
            if (_lobby != null) return _lobby;
            Run("call UILoginView OnClickPhoneLogin", "->");
            Run("call UILoginByPhonePnl OnClickRegister", "->");
            Run("set UIRegistPhoneAccountPnl _phone 13900002222", "ok");
            Run("set UIRegistPhoneAccountPnl _password 123456", "ok");
            Run("set UIRegistPhoneAccountPnl _confirmPwd 123456", "ok");
            Run("call UIRegistPhoneAccountPnl OnClickGetAuthcode", "->");
            Run("views", "[UIRegistPhoneAccountPnl]", () => Server.World.SmsCodes.Count == 1);
            Run("set UIRegistPhoneAccountPnl _authcode " + Server.World.SmsCodes.Values.Single().Code, "ok");
            Run("call UIRegistPhoneAccountPnl OnClickRegist", "->");
            return _lobby = Run("views", "[UILobbyView]");
        }

        public void Dispose()
        {
            Application.Quit();
            Server.Stop();
            Directory.Delete(_temp, true);
        }

        static string Source([CallerFilePath] string file = "") => file;

        // Steps frames until the command's answer holds the expected text (and the condition is met).
        public static string Run(string command, string expected, Func<bool> until = null)
        {
            string answer = null;
            Step(() => (answer = UnityPlayer.Player.Execute(command.Split(' '))).Contains(expected) && (until == null || until()));
            Assert.Contains(expected, answer);
            return answer;
        }

        // Steps frames until the condition holds (at most 20 s); returns whether it did.
        public static bool Step(Func<bool> until)
        {
            var clock = Stopwatch.StartNew();
            bool done;
            do EngineLoop.Step();
            while (!(done = until()) && clock.Elapsed.TotalSeconds < 20);
            return done;
        }
    }

    // Tests of one class share the booted app and run one after another.
    public partial class PlayerFlowTests : IClassFixture<PlayerApp>
    {
        readonly PlayerApp _app;

        public PlayerFlowTests(PlayerApp app) => _app = app;

        [Fact]
        public void NewAccount_RegistersThroughTheLoginViews_AndReachesTheLobby()
        {
            var lobby = _app.Lobby();
            Assert.Contains("_coinLabel: 1000", lobby);
            Assert.Matches("_nicknameLabel: .+", lobby);
        }
    }
}
