/*
 * Wraps an unconnected UDP socket that is bound to a local endpoint and exchanges datagrams with
 * any peer. Each send names its destination, and each receive reports its sender. The synchronous
 * Receive passes the sender back through a ref parameter. ReceiveAsync records the sender in the
 * shared _remoteEndPoint field and returns it in a ReceiveResult together with the byte count. The
 * async methods wrap Begin/End pairs after a single token check, and Dispose sets _disposed first
 * so that pending callbacks return a zero size instead of calling End.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Threading.Tasks;
using System.Threading;

namespace Network
{
    public class UdpServer : IDisposable
    {
        /// <summary>
        /// Returned by ReceiveAsync: Size is the number of bytes written into the caller's buffer,
        /// and RemoteEndPoint is the sender of that datagram.
        /// </summary>
        public struct ReceiveResult
        {
            public int Size { get; }

            public IPEndPoint RemoteEndPoint { get; }

            public ReceiveResult(int size, IPEndPoint remoteEndPoint)
            {
                Size = size;
                RemoteEndPoint = remoteEndPoint;
            }
        }

        public Socket Socket { get; }

        public bool IsBound { get { return Socket.IsBound; } }

        public IPEndPoint LocalEndPoint { get { return (IPEndPoint)Socket.LocalEndPoint; } }

        public int SendBufferSize { get { return Socket.SendBufferSize; } set { Socket.SendBufferSize = value; } }

        public int SendTimeout { get { return Socket.SendTimeout; } set { Socket.SendTimeout = value; } }

        public int ReceiveBufferSize { get { return Socket.ReceiveBufferSize; } set { Socket.ReceiveBufferSize = value; } }

        public int ReceiveTimeout { get { return Socket.ReceiveTimeout; } set { Socket.ReceiveTimeout = value; } }

        public bool EnableBroadcast { get { return Socket.EnableBroadcast; } set { Socket.EnableBroadcast = value; } }

        /// <summary>
        /// Reused by every ReceiveAsync. BeginReceiveFrom and EndReceiveFrom both take it by ref,
        /// so after a receive completes it holds that datagram's sender.
        /// </summary>
        private EndPoint _remoteEndPoint;
        private bool _disposed;

        public UdpServer()
        {
            Socket = new Socket(SocketType.Dgram, ProtocolType.Udp);
            Socket.DisableCloseConnectionException();
            // Initialized so the first BeginReceiveFrom has a non-null endpoint to pass by ref.
            _remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
        }

        public void Bind(IPEndPoint localEndPoint)
        {
            Socket.Bind(localEndPoint);
        }

        public void Bind(string host, int port)
        {
            Bind(new IPEndPoint(IPAddress.Parse(host), port));
        }

        public int Send(byte[] buffer, int offset, int size, IPEndPoint remoteEndPoint)
        {
            // Sends one datagram to remoteEndPoint and returns the bytes sent; no prior connect or
            // bind is required.
            return Socket.SendTo(buffer, offset, size, SocketFlags.None, remoteEndPoint);
        }

        public Task<int> SendAsync(byte[] buffer, int offset, int size, IPEndPoint remoteEndPoint)
        {
            return SendAsync(buffer, offset, size, remoteEndPoint, CancellationToken.None);
        }

        public Task<int> SendAsync(byte[] buffer, int offset, int size, IPEndPoint remoteEndPoint, CancellationToken token)
        {
            if (token.IsCancellationRequested)
                return Task.FromCanceled<int>(token);
            // After Dispose the task yields 0 instead of calling EndSendTo.
            return Task<int>.Factory.FromAsync((callback, state) => Socket.BeginSendTo(buffer, offset, size, SocketFlags.None, remoteEndPoint, callback, this),
                (ar) => _disposed ? 0 : Socket.EndSendTo(ar), this);
        }

        public int Receive(byte[] buffer, int offset, int size, ref IPEndPoint remoteEndPoint)
        {
            // A null endpoint is replaced with Any/0 because ReceiveFrom needs an endpoint object
            // to fill in.
            if (remoteEndPoint == null)
                remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
            // The ref parameter must be typed EndPoint exactly, so the value goes through a local,
            // and the filled-in sender is cast back afterwards.
            var temp = (EndPoint)remoteEndPoint;
            var result = Socket.ReceiveFrom(buffer, offset, size, SocketFlags.None, ref temp);
            remoteEndPoint = (IPEndPoint)temp;
            return result;
        }

        public Task<ReceiveResult> ReceiveAsync(byte[] buffer, int offset, int size)
        {
            return ReceiveAsync(buffer, offset, size, CancellationToken.None);
        }

        public Task<ReceiveResult> ReceiveAsync(byte[] buffer, int offset, int size, CancellationToken token)
        {
            if (token.IsCancellationRequested)
                return Task.FromCanceled<ReceiveResult>(token);
            return Task<ReceiveResult>.Factory.FromAsync(
                (callback, state) => Socket.BeginReceiveFrom(buffer, offset, size, SocketFlags.None, ref _remoteEndPoint, callback, state),
                (ar) =>
                {
                    // Size and sender are both read from the shared field at completion. After
                    // Dispose, the result has size 0 and whatever endpoint the field last held.
                    if (!_disposed)
                        return new ReceiveResult(Socket.EndReceiveFrom(ar, ref _remoteEndPoint), (IPEndPoint)_remoteEndPoint);
                    return new ReceiveResult(0, (IPEndPoint)_remoteEndPoint);
                }, this);
        }

        public void Close()
        {
            // Linux refuses shutdown on an unconnected datagram socket (ENOTCONN).
            if (Socket.Connected)
                Socket.Shutdown(SocketShutdown.Both);
            // Close runs whether or not the shutdown step applied.
            Socket.Close();
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                // Set before Close so End delegates triggered by the closing socket return the
                // zero-size result; repeated calls do nothing.
                _disposed = true;
                Close();
                Socket.Dispose();
            }
        }
    }
}
