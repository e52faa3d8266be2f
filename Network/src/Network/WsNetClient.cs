/*
 * Client side of a WebSocket link built on ClientWebSocket. Connect opens the socket in the
 * background; when the connect task finishes, it either fires OnConnected and starts the receive
 * loop, or clears the socket and fires OnDisconnected. Sends go through an ActionBlock that sends
 * one rented buffer at a time and returns it to ByteArrayPool. The receive loop joins fragments
 * into whole messages and calls Disconnect when it stops. Disconnect cancels the token and closes,
 * then disposes and clears the socket so Connect can start a new one.
 */
using Common;
using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;

namespace Network
{
    public class WsNetClient : IWsNetClient
    {
        private ClientWebSocket _ws;
        /// <summary>
        /// Created by each Connect. Default ActionBlock options run one SendAsync at a time, which
        /// ClientWebSocket requires.
        /// </summary>
        private ActionBlock<SendMessage> _sendQueue;
        private CancellationTokenSource _source;
        // Set once ConnectAsync has finished: the socket already reads Open a moment before that, while
        // SendAsync still throws "not connected" and so faults the send queue, losing every later send.
        private volatile bool _connectDone;

        /// <summary>
        /// 4 MB per receive buffer. A message that reaches this size ends the connection instead of
        /// being delivered.
        /// </summary>
        private const int MaxWebSocketReceiveBufferSize = 1024 * 1024 * 4;

        public bool Connected => _connectDone && _ws != null && _ws.State == WebSocketState.Open;

        public Action<IWsNetClient> OnConnected { get; set; }
        public Action<IWsNetClient> OnDisconnected { get; set; }
        public Action<IWsNetClient, string> OnReceiveText { get; set; }
        public Action<IWsNetClient, ArraySegment<byte>> OnReceiveBinary { get; set; }

        public void Connect(string url)
        {
            // While a socket exists, whether connecting or open, Connect does nothing.
            if (_ws == null)
            {
                // Cleared before the new socket exists, so Connected stays false until this
                // connect has finished.
                _connectDone = false;
                _ws = new ClientWebSocket();

                _sendQueue = new ActionBlock<SendMessage>(SendQueueHandler);
                _source = new CancellationTokenSource();

                // The continuation takes _source.Token, so a Disconnect that cancels before the
                // connect completes keeps it from running.
                _ws.ConnectAsync(new Uri(url), _source.Token).ContinueWith(task =>
                {
                    _connectDone = true;
                    if (Connected)
                    {
                        OnConnected?.Invoke(this);
                        StartReceiveTask();
                    }
                    else
                    {
                        // A failed connect leaves the socket Closed, where Disconnect does
                        // nothing, so it is cleared here to let Connect be called again.
                        _ws.Dispose();
                        _ws = null;
                        OnDisconnected?.Invoke(this);
                    }
                }, _source.Token);
            }
        }
        public void Disconnect()
        {
            // A null or Closed socket makes this a no-op.
            if (_ws != null && _ws.State != WebSocketState.Closed)
            {
                if (_sendQueue != null)
                {
                    _sendQueue.WaitComplete();
                    _sendQueue = null;
                }
                // Only the call that cancels closes: the receive loop's own call, ending on that cancel,
                // must not start a second close whose late continuation would dispose a reconnected socket.
                if (_source != null && !_source.IsCancellationRequested)
                {
                    _source.Cancel();
                    // The continuation runs however the close ends. It disposes the socket, clears
                    // both fields and fires OnDisconnected, after which Connect can start over.
                    _ws.CloseAsync(WebSocketCloseStatus.NormalClosure, null, _source.Token).ContinueWith(task =>
                    {
                        _ws.Dispose();
                        _ws = null;

                        _source.Dispose();
                        _source = null;

                        OnDisconnected?.Invoke(this);
                    });
                }
            }
        }

        public bool Send(string message)
        {
            if (Connected)
            {
                // A rented buffer that SendQueueHandler returns to ByteArrayPool after sending. A
                // true result means queued, not sent.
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
                // Copied, so the caller's buffer is free as soon as this returns.
                _sendQueue.Post(new SendMessage { Type = WebSocketMessageType.Binary, Buffer = message.AsSpan().ToArrayByPool() /*越界保护*/ });
                return true;
            }
            return false;
        }

        private async Task SendQueueHandler(SendMessage message)
        {
            try
            {
                // Each queued buffer goes out as one complete message.
                await _ws.SendAsync(message.Buffer, message.Type, true, _source.Token);
            }
            finally
            {
                // Returned even when the send throws.
                Singleton<ByteArrayPool>.Instance.Return(message.Buffer);
            }
        }

        private void StartReceiveTask()
        {
            Task.Factory.StartNew(async () =>
            {
                // Allocated per receive loop, so each connection gets a fresh 4 MB buffer.
                byte[] buffer = new byte[MaxWebSocketReceiveBufferSize];

                int offset = 0;
                while (!_source.IsCancellationRequested)
                {
                    try
                    {
                        // Reads append after offset until EndOfMessage, which joins fragments into
                        // one message.
                        var readed = await _ws.ReceiveAsync(new ArraySegment<byte>(buffer, offset, buffer.Length - offset), _source.Token);
                        if (readed.CloseStatus.HasValue)
                        {
                            break;
                        }
                        offset += readed.Count;
                        // A message that reaches 4 MB, including one exactly that long, ends the
                        // loop.
                        if (offset >= buffer.Length)
                        {
                            break;
                        }
                        if (readed.EndOfMessage)
                        {
                            switch (readed.MessageType)
                            {
                                case WebSocketMessageType.Text:
                                    string text = Encoding.UTF8.GetString(buffer, 0, offset);
                                    OnReceiveText?.Invoke(this, text);
                                    break;
                                case WebSocketMessageType.Binary:
                                    // The rented copy goes back to the pool right after the
                                    // callback, so OnReceiveBinary must copy anything it keeps.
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

                // Runs on every exit, so a close frame from the server or a receive error also
                // disposes the socket and fires OnDisconnected.
                Disconnect();
            }, _source.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        private class SendMessage
        {
            public WebSocketMessageType Type { get; set; }
            public ArraySegment<byte> Buffer { get; set; }
        }
    }
}
