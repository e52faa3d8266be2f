// Stand-in for the game server: the live-config URL, the resource manifest and the bundles over HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Network;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class LiveHttp
    {
        /// <summary>Path and query of LiveConfig.json's ServerUrl, formatted with its PlatformId and "Windows".</summary>
        public string ConfigPathAndQuery { get; private set; }

        private readonly Server _server;

        public LiveHttp(Server server, WebServer web, string resourcesDir)
        {
            _server = server;
            var liveConfig = JObject.Parse(File.ReadAllText(Path.Combine(resourcesDir, "Live", "LiveConfig.json")));
            var uri = new Uri(string.Format((string)liveConfig["ServerUrl"], (int)liveConfig["PlatformId"], "Windows"));
            ConfigPathAndQuery = uri.PathAndQuery;
            web.RegisterHttpHandler(uri.AbsolutePath, ctx => ctx.WriteResponseData(ClientConfig()));

            // 包: Config/* 一个，其余一个；Live/ 与 Platform.* 是内置资源。
            string platform = File.ReadAllText(Path.Combine(resourcesDir, "Platform.txt")).Trim();
            var bundles = Directory.GetFiles(resourcesDir, "*", SearchOption.AllDirectories)
                .Select(f => Path.GetRelativePath(resourcesDir, f).Replace('\\', '/'))
                .Where(f => !f.StartsWith("Live/") && !f.StartsWith("Platform."))
                .OrderBy(f => f, StringComparer.Ordinal)
                .GroupBy(f => f.StartsWith("Config/") ? "config" : "assets")
                .OrderBy(g => g.Key, StringComparer.Ordinal);
            var keys = new List<string>();
            var details = new List<object>();
            foreach (var bundle in bundles)
            {
                byte[] zip = Zip(resourcesDir, bundle);
                keys.Add(bundle.Key);
                details.Add(new { FileName = bundle.Key, Crc = Crc32(zip), Hash = Convert.ToHexString(MD5.HashData(zip)).ToLowerInvariant(), Dependencies = new string[0] });
                // WebServer writes strings; Latin-1 turns each char back into its byte.
                string body = Encoding.Latin1.GetString(zip);
                web.RegisterHttpHandler($"/res/{platform}/{bundle.Key}", ctx =>
                {
                    ((WebServer.HttpContext)ctx).ResponseDataEncoding = Encoding.Latin1;
                    ctx.WriteResponseData(body);
                });
            }
            string manifest = JsonConvert.SerializeObject(new { m_Keys = keys, m_Values = details });
            web.RegisterHttpHandler($"/res/{platform}/manifest.json", ctx => ctx.WriteResponseData(manifest));
        }

        private string ClientConfig()
        {
            var s = _server.Settings;
            return JsonConvert.SerializeObject(new
            {
                IsRunning = true,
                MaintainNotice = "服务器维护中，请稍后再试。",
                Version = s.Version,
                PackageUrl = _server.HttpUrl + "/package",
                ResourceUrl = _server.ResourceUrl,
                AgentUrls = new[] { _server.AgentUrl },
                EnabledAntiAddiction = s.EnabledAntiAddiction,
                EnabledAuthenticateRealName = s.EnabledAuthenticateRealName,
                GameNoticeId = 1,
                IsAlwaysShowGameNotice = false,
                GameNotices = new[] { new { Title = "开服公告", Content = "欢迎来到连连看！本服为测试服，账号与数据在服务器重启后清空。" } },
                JoinQQGroupUrl = _server.HttpUrl + "/qqgroup",
            });
        }

        private static byte[] Zip(string root, IEnumerable<string> files)
        {
            using (var stream = new MemoryStream())
            {
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    foreach (string file in files)
                    {
                        string path = Path.Combine(root, file);
                        var entry = zip.CreateEntry("Assets/Resources/" + file);
                        entry.LastWriteTime = File.GetLastWriteTime(path);
                        using (var output = entry.Open())
                        {
                            byte[] bytes = File.ReadAllBytes(path);
                            output.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
                return stream.ToArray();
            }
        }

        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; ++i)
                {
                    crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
                }
            }
            return ~crc;
        }
    }
}
