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
    // The player's own start, in its own test process: scenes, views and the server stand-in on a free port.
    public class PlayerFlowTests
    {
        [Fact]
        public void NewAccount_RegistersThroughTheLoginViews_AndReachesTheLobby()
        {
            var repo = Source();
            while (!File.Exists(Path.Combine(repo, "Game.sln"))) repo = Path.GetDirectoryName(repo);
            var resources = Path.Combine(repo, "006_UI", "Resources");
            var server = Server.Start(new ServerSettings { Port = 0, ResourcesDir = resources });
            var temp = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));
            try
            {
                // The built-in resources, with the live-config URL pointing at this server's port.
                Directory.CreateDirectory(Path.Combine(temp, "Resources", "Live"));
                File.Copy(Path.Combine(resources, "Platform.txt"), Path.Combine(temp, "Resources", "Platform.txt"));
                File.WriteAllText(Path.Combine(temp, "Resources", "Live", "LiveConfig.json"),
                    "{\"PlatformId\": 0, \"ServerUrl\": \"" + server.HttpUrl + "/live/config?platform={0}&os={1}\"}");
                Resources.RootPath = Path.Combine(temp, "Resources");
                Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(temp, "data"));

                UnityPlayer.Player.Boot();
                Run("views", "[UILoginView]");
                Run("call UILoginView OnClickPhoneLogin", "->");
                Run("call UILoginByPhonePnl OnClickRegister", "->");
                Run("set UIRegistPhoneAccountPnl _phone 13900002222", "ok");
                Run("set UIRegistPhoneAccountPnl _password 123456", "ok");
                Run("set UIRegistPhoneAccountPnl _confirmPwd 123456", "ok");
                Run("call UIRegistPhoneAccountPnl OnClickGetAuthcode", "->");
                Run("views", "[UIRegistPhoneAccountPnl]", () => server.World.SmsCodes.Count == 1);
                Run("set UIRegistPhoneAccountPnl _authcode " + server.World.SmsCodes.Values.Single().Code, "ok");
                Run("call UIRegistPhoneAccountPnl OnClickRegist", "->");
                var lobby = Run("views", "[UILobbyView]");
                Assert.Contains("_coinLabel: 1000", lobby);
                Assert.Matches("_nicknameLabel: .+", lobby);
            }
            finally
            {
                Application.Quit();
                server.Stop();
                Directory.Delete(temp, true);
            }
        }

        static string Source([CallerFilePath] string file = "") => file;

        // Steps frames until the command's answer holds the expected text (and the condition is met).
        static string Run(string command, string expected, Func<bool> until = null)
        {
            var clock = Stopwatch.StartNew();
            string answer;
            do
            {
                EngineLoop.Step();
                answer = UnityPlayer.Player.Execute(command.Split(' '));
            }
            while (!(answer.Contains(expected) && (until == null || until())) && clock.Elapsed.TotalSeconds < 20);
            Assert.Contains(expected, answer);
            return answer;
        }
    }
}
