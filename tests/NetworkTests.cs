/*
 * Exercises the networking layer over loopback: URL and form encoding, an HTTP client against the
 * in-process web server, the server's handling of a stalled request and of port-bound handler
 * paths, a WebSocket exchange through NetClientServiceManager, and raw UDP datagrams. Client
 * callbacks and connection events are delivered through the MessageLooper, so each asynchronous
 * check drives it with Pump until the awaited state appears. Every server test takes a free port,
 * starts its server there and stops it in a finally block, so a failed assertion leaves no
 * listener behind. Handlers and events added to singletons are removed again, because later tests
 * share those instances.
 */
using Common;
using MessagePack;
using Network;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using UdpClient = Network.UdpClient;
using WebClient = Network.WebClient;
using WebRequest = Network.WebRequest;

namespace Tests
{
    /// <summary>
    /// Registered through NetMessageAttribute once NetMessageManager is started with this test
    /// assembly's name.
    /// </summary>
    [MessagePackObject]
    [NetMessage(60001)]
    public struct TestPingMsg
    {
        [Key(0)] public int Value;
        [Key(1)] public string Text;
    }

    [MessagePackObject]
    [NetMessage(60002)]
    public struct TestPongMsg
    {
        [Key(0)] public int Value;
    }

    [Collection("App")]
    public class NetworkTests
    {
        /// <summary>
        /// Port 0 lets the OS choose a free port; the listener is closed at once so the server
        /// under test can bind that port.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Pumps the looper as App.Update does until done or 10 s have passed.
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            // The 10 s limit keeps a broken exchange from hanging the run; the final assert then
            // reports it as a failure.
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 10000)
            {
                Singleton<MessageLooper>.Instance.RunOnce();
                Thread.Sleep(5);
            }
            Assert.True(done());
        }

        [Fact]
        public void UrlHelper_And_WebParams_EncodeAndParse()
        {
            // Upper or Lower picks the case of the hex digits; '~' is kept while space and '/' are
            // escaped, and non-ASCII text is encoded as its UTF-8 bytes.
            Assert.Equal("a%20b%2F~", UrlHelper.UrlEncode("a b/~", CaseOption.Upper));
            Assert.Equal("x%3a1", UrlHelper.UrlEncode("x:1", CaseOption.Lower));
            Assert.Equal("%E4%B8%AD%C3%A9", UrlHelper.UrlEncode("中é", CaseOption.Upper));

            // With the true flag, spaces become '+' and '&' is escaped, and the pairs come out in
            // the sorted key order.
            var query = WebParams.Make(new SortedDictionary<string, string> { { "b", "x y&" }, { "a", "1" } }, true);
            Assert.Equal("a=1&b=x+y%26", query);

            // Parsing turns '+' and escapes back into text, trims spaces around keys and values,
            // and drops a bare "flag" that has no '='.
            var parsed = WebParams.Parse(query + "&flag& c = 2", true);
            Assert.Equal(new[] { "a", "b", "c" }, parsed.Keys);
            Assert.Equal("x y&", parsed["b"]);
            Assert.Equal("2", parsed["c"]);
        }

        [Fact]
        public void WebClient_ReadsWebServerHandler()
        {
            var port = FreePort();
            var server = new WebServer();
            // Registered as "/Hello" but requested as "/hello", so path matching ignores case; the
            // name comes from the query on GET and from the form body on POST.
            server.RegisterHttpHandler("/Hello", ctx => ctx.WriteResponseData($"hi {ctx.RequestQueryParams["name"]} {ctx.RequestMethod}"));
            server.Start(new[] { $"127.0.0.1:{port}" }, null);
            try
            {
                string got = null, posted = null;
                bool? missing = null;
                WebClient.Get(new WebRequest { Url = $"http://127.0.0.1:{port}/hello?name=tom", Timeout = 5 }, (ok, text) => got = ok ? text : "failed");
                WebClient.Post(new WebRequest { Url = $"http://127.0.0.1:{port}/hello", RequestData = "name=ann", ContentType = "application/x-www-form-urlencoded", Timeout = 5 }, (ok, text) => posted = ok ? text : "failed");
                // A path with no handler makes the client report failure instead of handing back a
                // body.
                WebClient.Get(new WebRequest { Url = $"http://127.0.0.1:{port}/none", Timeout = 5 }, (ok, text) => missing = ok);
                Pump(() => got != null && posted != null && missing != null);

                Assert.Equal("hi tom GET", got);
                Assert.Equal("hi ann POST", posted);
                Assert.False(missing);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void WebServer_AnswersBesideASlowBody_KeepsAHandlersStatus_AndBindsAPortPrefix()
        {
            var port = FreePort();
            var server = new WebServer();
            // A handler may set its own status and reason, and the server keeps it instead of
            // answering 200.
            server.RegisterHttpHandler("/Missing", ctx => { ctx.SetResponseStatusCode(404, "Not Here"); ctx.WriteResponseData("none"); });
            // Putting the port in front of the path ties the handler to requests arriving on that
            // listening port.
            server.RegisterHttpHandler($"{port}/Ported", ctx => ctx.WriteResponseData("ported"));
            server.Start(new[] { $"127.0.0.1:{port}" }, null);
            try
            {
                using var slow = new TcpClient();
                slow.Connect(IPAddress.Loopback, port);
                var stream = slow.GetStream();
                // The headers promise ten body bytes but only five are sent, which leaves this
                // request stalled on the server.
                stream.Write(Encoding.ASCII.GetBytes($"POST /missing HTTP/1.1\r\nHost: 127.0.0.1:{port}\r\nContent-Length: 10\r\n\r\n12345"));

                // while the slow client's body is still due, other clients are answered
                using var http = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(5) };
                var ported = http.GetAsync($"http://127.0.0.1:{port}/ported");
                var missing = http.GetAsync($"http://127.0.0.1:{port}/missing");
                Pump(() => ported.IsCompleted && missing.IsCompleted);
                Assert.Equal(HttpStatusCode.OK, ported.Result.StatusCode);
                Assert.Equal("ported", ported.Result.Content.ReadAsStringAsync().Result);
                Assert.Equal(HttpStatusCode.NotFound, missing.Result.StatusCode);
                Assert.Equal("none", missing.Result.Content.ReadAsStringAsync().Result);

                // Sending the last five bytes completes the body, and the stalled request is then
                // answered by the Missing handler with its 404.
                stream.Write(Encoding.ASCII.GetBytes("67890"));
                var answer = Task.Run(() => new System.IO.StreamReader(stream).ReadLine());
                Pump(() => answer.IsCompleted);
                Assert.StartsWith("HTTP/1.1 404", answer.Result);
            }
            finally
            {
                server.Stop();
                // The second Stop on an already stopped server must not throw.
                server.Stop();
            }
        }

        [Fact]
        public void NetClientServiceManager_ExchangesMessagesWithWebServer()
        {
            // Starting with this test assembly's name registers the two test messages; an unknown
            // id maps to null, while GetId on an unregistered type throws.
            Singleton<NetMessageManager>.Instance.Start(typeof(NetworkTests).Assembly.GetName().Name);
            Assert.Equal(60002, Singleton<NetMessageManager>.Instance.GetId<TestPongMsg>());
            Assert.Equal(typeof(TestPingMsg), Singleton<NetMessageManager>.Instance.GetType(60001));
            Assert.Null(Singleton<NetMessageManager>.Instance.GetType(60009));
            Assert.Throws<KeyNotFoundException>(() => Singleton<NetMessageManager>.Instance.GetId<NetworkTests>());

            // the server answers a ping with a pong carrying Value + Text.Length
            var port = FreePort();
            var server = new WebServer();
            // Each new WebSocket connection gets a binary handler that unpacks a ping and replies
            // with a pong, so Value 40 with Text "ab" comes back as 42.
            server.OnAddWebSocketConnection += (s, connection) => connection.OnReceiveBinary = (c, buffer) =>
            {
                var ping = NetPackage.Unpack(buffer).GetMessage<TestPingMsg>();
                var pong = new TestPongMsg { Value = ping.Value + ping.Text.Length };
                c.Send(NetPackage.Pack(ref pong));
            };

            var manager = Singleton<NetClientServiceManager>.Instance;
            var connected = 0;
            var disconnected = 0;
            var received = new List<int>();
            Action<NetClientServiceManager> onConnected = m => ++connected;
            Action<NetClientServiceManager> onDisconnected = m => ++disconnected;
            manager.Start();
            manager.OnConnected += onConnected;
            manager.OnDisconnected += onDisconnected;
            manager.RegisterHandler<TestPongMsg>((service, package) => received.Add(package.GetMessage<TestPongMsg>().Value));
            try
            {
                var msg = new TestPingMsg { Value = 40, Text = "ab" };
                // Send reports false while no connection is open.
                Assert.False(manager.Send(ref msg));

                // no server yet: the failed connect reports a disconnect and may be retried
                manager.Connect($"ws://127.0.0.1:{port}/agent");
                // Nothing listens on the port yet, so the attempt fails and raises OnDisconnected
                // once; the later Connect shows that a failed connect may be retried.
                Pump(() => disconnected == 1);
                server.Start(new[] { $"127.0.0.1:{port}" }, null);
                manager.Connect($"ws://127.0.0.1:{port}/agent");
                Pump(() => connected == 1);
                Assert.True(manager.Send(ref msg));
                msg.Value = 1;
                Assert.True(manager.Send(ref msg));
                Pump(() => received.Count == 2);
                // The second ping, Value 1 with "ab", returns 3, and the pongs arrive in the order
                // they were sent.
                Assert.Equal(new[] { 42, 3 }, received);

                // A local Disconnect also raises OnDisconnected, and Send is refused afterwards.
                manager.Disconnect();
                Pump(() => disconnected == 2);
                Assert.False(manager.Send(ref msg));
            }
            finally
            {
                // The manager is a process-wide singleton, so its handler and event subscriptions
                // are removed here to keep them from firing in later tests.
                manager.UnregisterHandler<TestPongMsg>();
                manager.OnConnected -= onConnected;
                manager.OnDisconnected -= onDisconnected;
                server.Stop();
            }
        }

        [Fact]
        public async Task UdpServer_And_UdpClient_ExchangeDatagrams()
        {
            using (var server = new UdpServer())
            using (var client = new UdpClient())
            {
                // Port 0 binds a free port, and LocalEndPoint then gives the real one for the
                // client to connect to.
                server.Bind("127.0.0.1", 0);
                server.ReceiveTimeout = client.ReceiveTimeout = 5000;
                client.Connect(server.LocalEndPoint);

                var hello = Encoding.UTF8.GetBytes("hello");
                Assert.Equal(5, client.Send(hello, 0, hello.Length));

                var buffer = new byte[64];
                IPEndPoint from = null;
                var size = server.Receive(buffer, 0, buffer.Length, ref from);
                Assert.Equal("hello", Encoding.UTF8.GetString(buffer, 0, size));
                // Receive fills from with the sender's address, which must equal the client's own
                // local end point.
                Assert.Equal(client.LocalEndPoint, from);

                // Offset 1 and count 3 send only "ell"; the client reads it into the buffer at
                // offset 10 with room for 20 bytes and returns the length it received.
                await server.SendAsync(buffer, 1, 3, from);
                var answerLength = await client.ReceiveAsync(buffer, 10, 20);
                Assert.Equal("ell", Encoding.UTF8.GetString(buffer, 10, answerLength));
            }
        }
    }
}
