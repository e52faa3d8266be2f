// Stand-in for the game server: settings, start and stop.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Common;
using MessagePack;
using Network;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class ServerSettings
    {
        public const int DefaultPort = 18080;

        /// <summary>0 takes any free loopback port.</summary>
        public int Port { get; set; } = DefaultPort;
        /// <summary>UI/Resources; null finds it above the program's base or the current directory.</summary>
        public string ResourcesDir { get; set; }
        /// <summary>The player's Application.version, so the client starts no upgrade.</summary>
        public string Version { get; set; } = "1.0.0";
        public bool EnabledAntiAddiction { get; set; }
        public bool EnabledAuthenticateRealName { get; set; }
        public bool EnabledGuestRegist { get; set; } = true;
        /// <summary>Daily play time of a real-named minor under anti-addiction.</summary>
        public double MinorDailyMinutes { get; set; } = 90;
        /// <summary>Seconds a quick-match round waits for players before stand-in opponents fill it.</summary>
        public double MatchFillSeconds { get; set; } = 3;
    }

    public class Server
    {
        public const string Host = "127.0.0.1";

        public ServerSettings Settings { get; private set; }
        public int Port { get; private set; }
        public string HttpUrl => $"http://{Host}:{Port}";
        public string AgentUrl => $"ws://{Host}:{Port}/agent";
        public string ResourceUrl => HttpUrl + "/res";
        /// <summary>The live-config URL, as LiveConfig.json's ServerUrl formats it, on the actual port.</summary>
        public string LiveConfigUrl => HttpUrl + _live.ConfigPathAndQuery;
        public World World { get; private set; }
        /// <summary>UI/Resources/Config, the client's data tables.</summary>
        public string ConfigDir { get; private set; }
        public Agent Agent { get; private set; }

        private WebServer _web;
        private LiveHttp _live;

        public static Server Start(ServerSettings settings)
        {
            // The client sets its own options (generated resolver first, LZ4 block); in-process those win.
            if (MessagePackSerializer.DefaultOptions.Compression == MessagePackCompression.None)
            {
                MessagePackSerializer.DefaultOptions = MessagePackSerializerOptions.Standard.WithCompression(MessagePackCompression.Lz4Block);
            }
            Singleton<NetMessageManager>.Instance.Start("Models");

            var server = new Server { Settings = settings, World = new World(), _web = new WebServer() };
            server.Port = settings.Port > 0 ? settings.Port : FreePort();
            string dir = settings.ResourcesDir ?? FindResources();
            string config = server.ConfigDir = Path.Combine(dir, "Config");
            if (File.Exists(Path.Combine(config, "IllegalKeywords.json")))
            {
                server.World.IllegalKeywords = JsonConvert.DeserializeObject<string[]>(File.ReadAllText(Path.Combine(config, "IllegalKeywords.json")));
            }
            server.World.Words.SetKeywords(server.World.IllegalKeywords);
            if (File.Exists(Path.Combine(config, "HeadIcons.json")))
            {
                server.World.HeadIcons = JObject.Parse(File.ReadAllText(Path.Combine(config, "HeadIcons.json"))).Properties().Select(p => p.Name).ToArray();
            }
            if (File.Exists(Path.Combine(config, "Misc.json")))
            {
                server.World.Misc = JsonConvert.DeserializeObject<Models.Misc>(File.ReadAllText(Path.Combine(config, "Misc.json")));
            }
            server._live = new LiveHttp(server, server._web, dir);
            server.Agent = new Agent(server._web);
            new AccountHandlers(server);
            new MailHandlers(server);
            new RankHandlers(server);
            new ShopHandlers(server, config);
            new FriendHandlers(server);
            new ChatHandlers(server);
            new PlayerHandlers(server, config);
            new MatchHandlers(server);
            new FightHandlers(server);
            new ReplayHandlers(server);
            new RoomHandlers(server, config);
            server._web.Start(new[] { $"{Host}:{server.Port}" }, null);
            return server;
        }

        public void Stop()
        {
            _web.Stop();
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string FindResources()
        {
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string path = Path.Combine(dir.FullName, "UI", "Resources");
                    if (Directory.Exists(path))
                    {
                        return path;
                    }
                }
            }
            throw new DirectoryNotFoundException("UI/Resources not found; pass --resources DIR");
        }
    }
}
