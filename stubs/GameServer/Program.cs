// Stand-in for the game server: console entry (--port N, --resources DIR, --version V, --anti-addiction, --real-name, --no-guest-regist, --minor-minutes M, --match-fill S) and the operator's commands on standard input (notice <text>).
using System;
using System.Globalization;
using System.Threading.Tasks;
using Common;
using Models;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var settings = new ServerSettings();
            for (int i = 0; i < args.Length; ++i)
            {
                switch (args[i])
                {
                    case "--port": settings.Port = int.Parse(args[++i]); break;
                    case "--resources": settings.ResourcesDir = args[++i]; break;
                    case "--version": settings.Version = args[++i]; break;
                    case "--anti-addiction": settings.EnabledAntiAddiction = true; break;
                    case "--real-name": settings.EnabledAuthenticateRealName = true; break;
                    case "--no-guest-regist": settings.EnabledGuestRegist = false; break;
                    case "--minor-minutes": settings.MinorDailyMinutes = double.Parse(args[++i], CultureInfo.InvariantCulture); break;
                    case "--match-fill": settings.MatchFillSeconds = double.Parse(args[++i], CultureInfo.InvariantCulture); break;
                    default:
                        Console.Error.WriteLine("usage: GameServer [--port N] [--resources DIR] [--version V] [--anti-addiction] [--real-name] [--no-guest-regist] [--minor-minutes M] [--match-fill SECONDS]");
                        return 2;
                }
            }

            Logger.Instance.Start();
            Logger.Instance.AddWriter(LogTarget.Console, new ConsoleWriter());
            var server = Server.Start(settings);
            Logger.Instance.LogInfo("live config: {0}", server.LiveConfigUrl);
            Logger.Instance.LogInfo("agent: {0}", server.AgentUrl);

            // Ctrl+C 或标准输入结束时退出；处理器都在本线程的 MessageLooper 上运行。
            // 标准输入的每一行是运营命令：notice <text> 向所有在线玩家推送世界公告。
            Action quit = () => Singleton<MessageLooper>.Instance.Post(() =>
            {
                server.Stop();
                Environment.Exit(0);
            });
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                quit();
            };
            Task.Run(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.StartsWith("notice ") && line.Length > 7)
                    {
                        string text = line.Substring(7).Trim();
                        Singleton<MessageLooper>.Instance.Post(() => Logger.Instance.LogInfo("notice to {0} online: {1}", server.World.Notice(WorldNotificationType.System, text), text));
                    }
                    else if (line.Length > 0)
                    {
                        Console.Error.WriteLine("commands: notice <text>");
                    }
                }
                quit();
            });
            Singleton<MessageLooper>.Instance.Run();
            return 0;
        }

        private class ConsoleWriter : ILogWriter
        {
            public void Write(LogType type, string log) => Console.WriteLine(log);
            public void Dispose()
            {
            }
        }
    }
}
