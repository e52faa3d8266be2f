/*
 * Tests the third-party login path and platform commands against a running test server.
 * ConnectOnce points the client at the server's port, fetches the client config once, connects,
 * and pumps until connected. The test then logs in several times, collecting codes from the
 * controller's events, and sends platform commands whose replies arrive later.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using GameServer;
using Models;
using Network;
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
    public partial class AppCoreTests
    {
        private void ConnectOnce()
        {
            var live = LiveController.Instance;
            // The configured URL carries the default port; putting the test server's port in its
            // place sends requests to this server.
            live.Config.ServerUrl = live.Config.ServerUrl.Replace($":{ServerSettings.DefaultPort}/", $":{_server.Port}/");
            if (live.ClientConfig == null)
            {
                live.Request();
                Pump(() => live.ClientConfig != null);
            }
            NetClientServiceManager.Instance.Connect(live.AgentUrl);
            Pump(() => NetClientServiceManager.Instance.Connected);
        }

        /// <summary>What QQGameHallPlatform sends: the open id as account, no password, the key as validation; then its quiet real name (id and key).</summary>
        [Fact]
        public void ThirdPartyLogin_TakesAccountById_QuietRealName_AndPlatformCommandReplyReachesItsHandler()
        {
            ConnectOnce();
            var auth = AuthController.Instance;
            var codes = new List<int>();
            Action<AuthController, int> onLogin = (a, error) => codes.Add(error);
            Action<AuthController, int, string> onRealName = (a, error, message) => codes.Add(error);
            auth.OnLogin += onLogin;
            auth.OnAuthenticateRealName += onRealName;
            try
            {
                Assert.Equal(ErrorCodes.OK, auth.Login("qq30003", "", "key-1"));
                Pump(() => codes.Count == 1);
                auth.Login("qq30003", "", "key-2");
                Pump(() => codes.Count == 2);
                // Changing the key from key-1 to key-2 is accepted, while a password on this id is
                // refused; all these logins share one account.
                auth.Login("qq30003", Hash.Md5("guess"), "key-2");
                Pump(() => codes.Count == 3);
                auth.Login("qq30003", "", "key-2");
                auth.AuthenticateRealName("qq30003", "key-2");
                Pump(() => codes.Count == 5);
                Assert.Equal(new[] { EC.Success, EC.Success, EC.AccountOrPasswordError, EC.Success, EC.Success }, codes);
                Assert.Single(_server.World.Accounts.Values, a => a.Name == "qq30003");
                Assert.Equal("qq30003", PlayerPrefs.GetString("Account"));
                Assert.True(auth.IsRealName && auth.IsAdult);
            }
            finally
            {
                // The controller is shared, so its handlers are removed to keep this test's list
                // out of later tests.
                auth.OnLogin -= onLogin;
                auth.OnAuthenticateRealName -= onRealName;
            }

            var platforms = PlatformManager.Instance;
            int? reply = null;
            platforms.RegisterCommandHandler("pay", (error, result) => reply = error);
            try
            {
                // An unregistered command fails at once; a registered one returns OK when sent,
                // and its handler later gets the server's code, InvalidArg for 6.
                Assert.Equal(ErrorCodes.PlatformCommandIsNotDefined, platforms.ExecuteCommand("share", ""));
                Assert.Equal(ErrorCodes.OK, platforms.ExecuteCommand("pay", "6"));
                Pump(() => reply.HasValue);
                Assert.Equal(EC.InvalidArg, reply);
            }
            finally
            {
                platforms.UnregisterCommandHandler("pay");
            }
        }
    }
}
