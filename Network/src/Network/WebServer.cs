/*
 * Serves HTTP requests and WebSocket connections from one HttpListener. Start registers the URL
 * prefixes and the named paths, then launches a single listen loop. That loop upgrades each
 * incoming context to a WebSocketConnection, which is tracked in a set guarded by _lock and
 * announced through OnAddWebSocketConnection, or else matches the request by lowercased path
 * against the registered handlers. For a matched request, the body is read on a pool task, the
 * handler runs through MessageLooper.Post, and the buffered response text is written before the
 * response is closed. Stop cancels the shared token, disconnects every tracked socket and shuts
 * the listener down.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;

namespace Network
{
    public class WebServer : Singleton<WebServer>
    {
        /// <summary>
        /// Size of each server-side receive buffer. A WebSocket message that fills it ends that
        /// connection instead of being delivered.
        /// </summary>
        public const int MaxWebSocketReceiveBufferSize = 4096;

        /// <summary>
        /// Invoked from the listen loop after the socket joins the set but before its receive task
        /// starts, so subscribers can attach OnReceiveText and OnReceiveBinary without missing a
        /// message.
        /// </summary>
        public Action<WebServer, IWebSocketConnection> OnAddWebSocketConnection;
        /// <summary>
        /// Invoked from the close continuation in WebSocketConnection.Disconnect, after the
        /// socket's own OnDisconnected.
        /// </summary>
        public Action<WebServer, IWebSocketConnection> OnRemoveWebSocketConnection;

        /// <summary>
        /// Maps names to local paths for the ByName methods. Start fills it, so a lookup before
        /// Start throws KeyNotFoundException unless entries were added directly.
        /// </summary>
        public Dictionary<string, string> NamedLocalPaths { get; private set; }

        /// <summary>
        /// Guards _connections, which the listen loop, Stop and each socket's close continuation
        /// change from different threads.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// Keyed by lowercased, trimmed path only, so a path can hold one handler whatever its
        /// port.
        /// </summary>
        private readonly Dictionary<string, HttpHandler> _handlers = new Dictionary<string, HttpHandler>();
        private readonly HashSet<WebSocketConnection> _connections = new HashSet<WebSocketConnection>();
        private HttpListener _httpListener = null;
        /// <summary>
        /// Shared by the listen loop and every request task. Created in Start, then cancelled and
        /// disposed in Stop.
        /// </summary>
        private CancellationTokenSource _source = null;

        public WebServer()
        {
            NamedLocalPaths = new Dictionary<string, string>();
        }

        /// <summary>
        /// A leading number before the first '/' is taken as the port and removed from the path,
        /// so "8080/api" binds "/api" to port 8080; without one the port stays 0, meaning any
        /// port.
        /// </summary>
        public void RegisterHttpHandler(string localPath, Action<IHttpContext> action)
        {
            // A null action registers nothing.
            if (action != null)
            {
                int localPort = 0;
                // idx > 0 skips paths that begin with '/', so "/api" keeps port 0. A non-numeric
                // prefix such as "v1/api" fails TryParse, which resets localPort to 0 and leaves
                // the path whole.
                int idx = localPath.IndexOf('/');
                if (idx > 0)
                {
                    if (int.TryParse(localPath.Substring(0, idx), out localPort))
                    {
                        localPath = localPath.Substring(idx);
                    }
                }
                RegisterHttpHandler(localPort, localPath, action);
            }
        }
        public void RegisterHttpHandler(int localPort, string localPath, Action<IHttpContext> action)
        {
            if (action != null)
            {
                // The key is lowercased and trimmed to match the lowercased request path.
                // Dictionary.Add throws ArgumentException if the same path is registered twice,
                // even for another port.
                HttpHandler handler = new HttpHandler()
                {
                    LocalPort = localPort,
                    LocalPath = localPath.ToLower().Trim(),
                    Action = action
                };
                _handlers.Add(handler.LocalPath, handler);
            }
        }
        public void UnregisterHttpHandler(string localPath)
        {
            // Normalised the same way as registration, so "/API " removes the handler for "/api".
            // An unknown path is a no-op.
            _handlers.Remove(localPath.ToLower().Trim());
        }
        public void RegisterHttpHandlerByName(string name, Action<IHttpContext> action)
        {
            // Throws KeyNotFoundException for a name missing from NamedLocalPaths, so call it
            // after Start has loaded the names.
            RegisterHttpHandler(NamedLocalPaths[name], action);
        }
        public void UnregisterHttpHandlerByName(string name)
        {
            UnregisterHttpHandler(NamedLocalPaths[name]);
        }

        public void Start(string[] hostPorts, Dictionary<string, string> namedLocalPaths)
        {
            // A second Start while the server is running does nothing, and its hostPorts and names
            // are ignored.
            if (_httpListener == null)
            {
                _httpListener = new HttpListener();
                _httpListener.Prefixes.Clear();
                foreach (string hostPort in hostPorts)
                {
                    _httpListener.Prefixes.Add($"http://{hostPort}/");
                }
                if (namedLocalPaths != null)
                {
                    foreach (var pair in namedLocalPaths)
                    {
                        // Add throws ArgumentException on a name that is already present.
                        NamedLocalPaths.Add(pair.Key, pair.Value);
                    }
                }
                _httpListener.Start();
                // Created before StartListenTask because both the loop and the StartNew call read
                // it.
                _source = new CancellationTokenSource();

                StartListenTask();
                foreach (string prefix in _httpListener.Prefixes)
                {
                    Logger.Instance.LogInfo("Listening: {0}", prefix);
                }
            }
        }
        public void Stop()
        {
            if (_httpListener != null)
            {
                // Cancelling first keeps request tasks that have not started yet from running, and
                // it stops the loop from taking more contexts after the current one.
                _source.Cancel();

                lock (_lock)
                {
                    // Each Disconnect starts an asynchronous close whose continuation also takes
                    // _lock to remove itself. That continuation waits until this block releases
                    // the lock, so the set is never changed while it is being enumerated.
                    foreach (WebSocketConnection connection in _connections)
                    {
                        connection.Disconnect();
                    }
                    _connections.Clear();
                }

                // A pending GetContextAsync then completes with an exception, which the loop does
                // not catch, so the listen task ends there.
                _httpListener.Stop();
                _httpListener.Close();
                _httpListener = null;

                if (_source != null)
                {
                    _source.Dispose();
                    _source = null;
                }
            }
        }

        private void StartListenTask()
        {
            // One long-lived loop. Cancellation is checked only between contexts, because
            // GetContextAsync takes no token.
            Task.Factory.StartNew(async () =>
            {
                while (!_source.IsCancellationRequested)
                {
                    HttpListenerContext context = await _httpListener.GetContextAsync();
                    if (context.Request.IsWebSocketRequest)
                    {
                        HttpListenerWebSocketContext wsContext;
                        try
                        {
                            // A null subprotocol accepts without negotiating one. A failed
                            // handshake is logged, and the loop moves on to the next context.
                            wsContext = await context.AcceptWebSocketAsync(null);
                        }
                        catch (Exception e)
                        {
                            Logger.Instance.LogException(e);
                            continue;
                        }

                        var connection = new WebSocketConnection(this, context, wsContext);
                        // Added under _lock before the add event and the receive task, so Stop can
                        // reach the socket and its later Disconnect can remove it.
                        lock (_lock)
                        {
                            _connections.Add(connection);
                        }
                        DoAddWebSocketConnection(connection);
                        connection.StartReceiveTask();
                    }
                    else
                    {
                        // Matching is exact on the lowercased path. The query is not part of
                        // LocalPath, so "/API?x=1" matches a handler on "/api".
                        string localPath = context.Request.Url.LocalPath.ToLower();
                        HttpHandler handler;
                        if (_handlers.TryGetValue(localPath, out handler))
                        {
                            // Port 0 accepts any local port. Otherwise, a request that arrived on
                            // another port gets the same 404 as an unknown path.
                            if (handler.LocalPort > 0 && handler.LocalPort != context.Request.LocalEndPoint.Port)
                            {
                                context.Response.StatusCode = 404;
                                context.Response.StatusDescription = "Not Found";
                                context.Response.Close();
                            }
                            else
                            {
                                // The body is read and the response written on pool tasks, so the
                                // listen loop can accept the next context at once.
                                _ = Task.Run(async () =>
                                {
                                    var httpContext = new HttpContext(context);
                                    try
                                    {
                                        // Fills RequestData and, for form posts,
                                        // RequestQueryParams before the handler sees the context.
                                        await httpContext.ReadRequestDataAsync(_source.Token);
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.Instance.LogException(e);
                                        // Abort drops the connection without sending a status, and
                                        // the handler is never called.
                                        context.Response.Abort();
                                        return;
                                    }

                                    // Only the handler call goes through MessageLooper.Post.
                                    // Reading and writing stay off it.
                                    Singleton<MessageLooper>.Instance.Post(() =>
                                    {
                                        try
                                        {
                                            // 200 is set before the handler runs, so a status
                                            // chosen through SetResponseStatusCode is kept.
                                            context.Response.StatusCode = 200;
                                            handler.Action(httpContext);

                                            // Runs after the handler returns, so every string it
                                            // passed to WriteResponseData and every header it set
                                            // go out in one response. Close then ends the
                                            // response.
                                            Task.Run(async () =>
                                            {
                                                await httpContext.WriteResponseData(_source.Token);
                                                context.Response.Close();
                                            });
                                        }
                                        catch (Exception e)
                                        {
                                            Logger.Instance.LogException(e);

                                            // The status can still be changed here because no body
                                            // bytes have been written yet; writing starts only
                                            // after the handler returns.
                                            context.Response.StatusCode = 500;
                                            context.Response.StatusDescription = "Internal Server Error";
                                            context.Response.Close();
                                        }
                                    });
                                }, _source.Token);
                            }
                        }
                        else
                        {
                            context.Response.StatusCode = 404;
                            context.Response.StatusDescription = "Not Found";
                            context.Response.Close();
                        }
                    }
                }
            }, _source.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        private void DoAddWebSocketConnection(IWebSocketConnection connection)
        {
            OnAddWebSocketConnection?.Invoke(this, connection);
        }
        private void DoRemoveWebSocketConnection(IWebSocketConnection connection)
        {
            OnRemoveWebSocketConnection?.Invoke(this, connection);
        }

        /// <summary>
        /// Server side of one accepted WebSocket. A receive loop delivers whole messages, an
        /// ActionBlock sends queued messages one at a time, and Disconnect closes the socket once
        /// and unregisters it from the server.
        /// </summary>
        private class WebSocketConnection : IWebSocketConnection
        {
            private readonly WebServer _server;
            private readonly HttpListenerContext _context;
            private readonly WebSocket _webSocket;
            /// <summary>
            /// Cancelled by Disconnect to stop the receive loop and pending sends. Disposed and set
            /// to null in the close continuation.
            /// </summary>
            private CancellationTokenSource _source;

            /// <summary>
            /// 0 until the first Disconnect. Interlocked.Exchange sets it to 1, so when the receive
            /// loop and Stop both call Disconnect, the close runs only once.
            /// </summary>
            private int _disconnecting;

            /// <summary>
            /// With default options, ActionBlock runs SendQueueHandler for one message at a time,
            /// which keeps to WebSocket's limit of one outstanding SendAsync.
            /// </summary>
            private ActionBlock<SendMessage> _sendQueue;

            public string RemoteRealIp { get; private set; }
            public IPEndPoint RemoteEndPoint => _context.Request.RemoteEndPoint;
            public IPEndPoint LocalEndPoint => _context.Request.LocalEndPoint;

            public Action<IWebSocketConnection, string> OnReceiveText { get; set; }
            public Action<IWebSocketConnection, ArraySegment<byte>> OnReceiveBinary { get; set; }
            public Action<IWebSocketConnection> OnDisconnected { get; set; }

            /// <summary>
            /// True only while the socket is Open. Both Send paths check it before queuing.
            /// </summary>
            public bool Connected => _webSocket.State == WebSocketState.Open;

            public WebSocketConnection(WebServer server, HttpListenerContext context, HttpListenerWebSocketContext wsContext)
            {
                _server = server;
                _context = context;
                _webSocket = wsContext.WebSocket;
                _source = new CancellationTokenSource();

                _sendQueue = new ActionBlock<SendMessage>(SendQueueHandler);

                // When a proxy sets X-Forwarded-For, its first value is used as RemoteRealIp.
                // Otherwise the TCP peer address is used.
                string[] values = _context.Request.Headers.GetValues("X-Forwarded-For");
                if (values != null && values.Length > 0)
                {
                    RemoteRealIp = values[0];
                }
                else
                {
                    RemoteRealIp = RemoteEndPoint.Address.ToString();
                }
            }

            public void Disconnect()
            {
                if (Interlocked.Exchange(ref _disconnecting, 1) != 0)
                {
                    return;
                }
                // On a socket that is already Closed, the close, the callbacks and the removal
                // from the server set are all skipped.
                if (_webSocket.State != WebSocketState.Closed)
                {
                    if (_sendQueue != null)
                    {
                        _sendQueue.WaitComplete();
                        _sendQueue = null;
                    }
                    if (_source != null)
                    {
                        if (!_source.IsCancellationRequested)
                        {
                            _source.Cancel();
                        }
                        // CloseAsync receives the token that was just cancelled. ContinueWith runs
                        // however that task ends, so removal, OnDisconnected,
                        // OnRemoveWebSocketConnection and disposal happen whether the close
                        // completes, faults or is cancelled.
                        _webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, _source.Token).ContinueWith(task =>
                        {
                            lock (_server._lock)
                            {
                                _server._connections.Remove(this);
                            }
                            OnDisconnected?.Invoke(this);
                            _server.DoRemoveWebSocketConnection(this);

                            _webSocket.Dispose();
                            _source.Dispose();
                            _source = null;
                        });
                    }
                }
            }
            public bool Send(string message)
            {
                if (Connected)
                {
                    // GetBytesByPool rents the buffer, and SendQueueHandler returns it to
                    // ByteArrayPool after sending, so the queue owns it from here on. A true
                    // result means queued, not sent.
                    _sendQueue.Post(new SendMessage { Type = WebSocketMessageType.Text, Buffer = Encoding.UTF8.GetBytesByPool(message) });
                    return true;
                }
                return false;
            }
            public bool Send(ArraySegment<byte> message)
            {
                return Send(ref message);
            }
            public bool Send(ref ArraySegment<byte> message)
            {
                if (Connected)
                {
                    // The segment is copied into a rented array, so the caller may reuse its own
                    // buffer as soon as Send returns.
                    _sendQueue.Post(new SendMessage { Type = WebSocketMessageType.Binary, Buffer = message.AsSpan().ToArrayByPool() /*越界保护*/ });
                    return true;
                }
                return false;
            }

            public void StartReceiveTask()
            {
                Task.Factory.StartNew(async () =>
                {
                    // One buffer per connection holds a message while its fragments arrive. offset
                    // is how much of the current message is already stored.
                    byte[] buffer = new byte[MaxWebSocketReceiveBufferSize];

                    int offset = 0;
                    while (!_source.IsCancellationRequested)
                    {
                        try
                        {
                            // Each read fills the space after offset, so fragments append. For
                            // example, a 1000-byte frame followed by a 500-byte final frame leaves
                            // offset at 1500 and delivers 1500 bytes.
                            var readed = await _webSocket.ReceiveAsync(new ArraySegment<byte>(buffer, offset, buffer.Length - offset), _source.Token);
                            // A close frame from the peer ends the loop, and the Disconnect call
                            // below closes the local side.
                            if (readed.CloseStatus.HasValue)
                            {
                                break;
                            }
                            offset += readed.Count;
                            // A message that reaches 4096 bytes, even one ending exactly there,
                            // ends the loop and the connection instead of being delivered.
                            if (offset >= buffer.Length)
                            {
                                break;
                            }
                            if (readed.EndOfMessage)
                            {
                                switch (readed.MessageType)
                                {
                                    case WebSocketMessageType.Text:
                                        // Decoded only once the whole message is buffered, so a
                                        // UTF-8 character split across frames still decodes
                                        // correctly.
                                        string text = Encoding.UTF8.GetString(buffer, 0, offset);
                                        OnReceiveText?.Invoke(this, text);
                                        break;
                                    case WebSocketMessageType.Binary:
                                        // The bytes are copied to a rented array, which goes back
                                        // to the pool right after the callback, so OnReceiveBinary
                                        // must not keep the segment.
                                        var arraySegment = buffer.AsSpan(0, offset).ToArrayByPool();
                                        try
                                        {
                                            OnReceiveBinary?.Invoke(this, arraySegment);
                                        }
                                        finally
                                        {
                                            Singleton<ByteArrayPool>.Instance.Return(arraySegment);
                                        }
                                        break;
                                }
                                offset = 0;
                            }
                        }
                        catch
                        {
                            break;
                        }
                    }

                    // Reached on every exit. If Disconnect caused the exit, the _disconnecting
                    // flag makes this call return at once.
                    Disconnect();
                }, _source.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
            }

            private async Task SendQueueHandler(SendMessage message)
            {
                try
                {
                    // endOfMessage is true, so each queued buffer goes out as one complete
                    // message.
                    await _webSocket.SendAsync(message.Buffer, message.Type, true, _source.Token);
                }
                finally
                {
                    // The rented buffer is returned even when SendAsync throws.
                    Singleton<ByteArrayPool>.Instance.Return(message.Buffer);
                }
            }

            private struct SendMessage
            {
                public WebSocketMessageType Type { get; set; }
                public ArraySegment<byte> Buffer { get; set; }
            }
        }

        /// <summary>
        /// Per-request context given to handlers. It is built from the listener context, filled by
        /// ReadRequestDataAsync, and flushed by WriteResponseData(CancellationToken) after the
        /// handler returns.
        /// </summary>
        public class HttpContext : IHttpContext
        {
            private readonly HttpListenerContext _context;
            /// <summary>
            /// Text from each WriteResponseData(string) call, kept in call order until the response
            /// is written.
            /// </summary>
            private readonly List<string> _responseDatas = new List<string>();
            /// <summary>
            /// A copy of the query string, so form fields from a POST body can be merged in without
            /// touching the request.
            /// </summary>
            private readonly System.Collections.Specialized.NameValueCollection _requestQueryParams = new System.Collections.Specialized.NameValueCollection();

            public string RemoteRealIp { get; private set; }
            public IPEndPoint RemoteEndPoint => _context.Request.RemoteEndPoint;
            public IPEndPoint LocalEndPoint => _context.Request.LocalEndPoint;

            public string RequestMethod => _context.Request.HttpMethod;
            public Uri RequestUrl => _context.Request.Url;
            public string RequestData { get; private set; }
            /// <summary>
            /// The request's ContentEncoding, which ReadRequestDataAsync also uses to decode the
            /// body.
            /// </summary>
            public Encoding RequestDataEncoding => _context.Request.ContentEncoding;
            public System.Collections.Specialized.NameValueCollection RequestQueryParams => _requestQueryParams;
            public System.Collections.Specialized.NameValueCollection RequestHeaders => _context.Request.Headers;
            public System.Collections.Specialized.NameValueCollection ResponseHeaders => _context.Response.Headers;
            /// <summary>
            /// Settable only through this class, not through IHttpContext. It decides how the
            /// buffered response strings become bytes.
            /// </summary>
            public Encoding ResponseDataEncoding
            {
                get { return _context.Response.ContentEncoding; }
                set { _context.Response.ContentEncoding = value; }
            }

            public HttpContext(HttpListenerContext context)
            {
                _context = context;

                string[] values = _context.Request.Headers.GetValues("X-Forwarded-For");
                if (values != null && values.Length > 0)
                {
                    RemoteRealIp = values[0];
                }
                else
                {
                    RemoteRealIp = RemoteEndPoint.Address.ToString();
                }
                // Stays empty when there is no body or the body is not read completely.
                RequestData = string.Empty;
                // A response with no encoding set falls back to UTF-8, so the buffered strings
                // have an encoding to be written with.
                if (ResponseDataEncoding == null)
                {
                    if (ResponseDataEncoding == null)
                    {
                        ResponseDataEncoding = Encoding.UTF8;
                    }
                }
                // NameValueCollection counts distinct keys, and its indexer joins repeated values
                // with commas, so "?id=1&id=2" is copied as id = "1,2".
                for (int i = 0; i < _context.Request.QueryString.Count; ++i)
                {
                    string name = _context.Request.QueryString.GetKey(i);
                    _requestQueryParams.Add(name, _context.Request.QueryString[name]);
                }
            }

            public void WriteResponseData(string responseData)
            {
                _responseDatas.Add(responseData);
            }
            /// <summary>
            /// Overrides the 200 that is assigned just before the handler runs.
            /// </summary>
            public void SetResponseStatusCode(int StatusCode, string StatusDescription)
            {
                _context.Response.StatusCode = StatusCode;
                _context.Response.StatusDescription = StatusDescription;
            }

            public async Task ReadRequestDataAsync(CancellationToken token)
            {
                // A body is read only when it has a known positive Content-Length. A chunked
                // upload reports -1 and leaves RequestData empty.
                if (_context.Request.ContentLength64 > 0)
                {
                    long contentLength = _context.Request.ContentLength64;
                    // Reads in chunks of at most 81920 bytes, so a 200000-byte body is read as
                    // 81920, 81920 and 36160 bytes.
                    byte[] chunk = new byte[(int)Math.Min(contentLength, 81920)];

                    using (var stream = new System.IO.MemoryStream())
                    {
                        long length = 0;
                        while (length < contentLength)
                        {
                            // Never asks for more than what remains, so reading stops at
                            // Content-Length.
                            int count = (int)Math.Min(chunk.Length, contentLength - length);
                            int readed = await _context.Request.InputStream.ReadAsync(chunk, 0, count, token);
                            // If the stream ends early, the loop breaks and the length check below
                            // leaves RequestData empty.
                            if (readed <= 0)
                            {
                                break;
                            }
                            stream.Write(chunk, 0, readed);
                            length += readed;
                        }
                        if (length == contentLength)
                        {
                            // GetBuffer avoids a copy. The explicit length limits decoding to the
                            // bytes written, because the underlying buffer can be larger.
                            RequestData = _context.Request.ContentEncoding.GetString(stream.GetBuffer(), 0, (int)stream.Length);
                            // For a POST whose Content-Type contains the urlencoded form type, a
                            // suffix such as "; charset=utf-8" included, fields are set by
                            // indexer, so a body field replaces a query value with the same name.
                            if (_context.Request.HttpMethod == "POST" && !string.IsNullOrEmpty(RequestData))
                            {
                                int startIndex = _context.Request.ContentType?.ToLower().IndexOf("application/x-www-form-urlencoded") ?? -1;
                                if (startIndex >= 0)
                                {
                                    foreach (var pair in WebParams.Parse(RequestData, true))
                                    {
                                        _requestQueryParams[pair.Key] = pair.Value;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Encodes and writes each buffered string in call order. The caller closes the
            /// response afterwards.
            /// </summary>
            public async Task WriteResponseData(CancellationToken token)
            {
                foreach (string responseData in _responseDatas)
                {
                    byte[] buffer = ResponseDataEncoding.GetBytes(responseData);
                    await _context.Response.OutputStream.WriteAsync(buffer, 0, buffer.Length, token);
                }
            }
        }

        /// <summary>
        /// One registration. Port 0 means any local port.
        /// </summary>
        private class HttpHandler
        {
            public int LocalPort { get; set; }
            public string LocalPath { get; set; }
            public Action<IHttpContext> Action { get; set; }
        }
    }
}
