/*
 * Wraps a UDP datagram socket tied to one peer. Connect fixes the peer, and Send and Receive then
 * use it without naming an address. Each async method checks its token only once, before starting,
 * and then turns the socket's Begin/End pair into a Task with Task.Factory.FromAsync. The token is
 * not observed after the operation starts. Dispose sets _disposed, and every End callback reads
 * it, so operations still pending when the socket is disposed finish with 0 or without calling
 * End. The buffer, timeout and broadcast properties read and write the socket's own options
 * directly.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Threading.Tasks;
using System.Threading;

namespace Network
{
    public class UdpClient : IDisposable
    {
        /// <summary>
        /// The underlying socket is public, so callers can set further options or call it directly;
        /// every member below delegates to it.
        /// </summary>
        public Socket Socket { get; }

        public bool Connected { get { return Socket.Connected; } }

        public IPEndPoint LocalEndPoint { get { return (IPEndPoint)Socket.LocalEndPoint; } }

        public IPEndPoint RemoteEndPoint { get { return (IPEndPoint)Socket.RemoteEndPoint; } }

        public int SendBufferSize { get { return Socket.SendBufferSize; } set { Socket.SendBufferSize = value; } }

        public int SendTimeout { get { return Socket.SendTimeout; } set { Socket.SendTimeout = value; } }

        public int ReceiveBufferSize { get { return Socket.ReceiveBufferSize; } set { Socket.ReceiveBufferSize = value; } }

        public int ReceiveTimeout { get { return Socket.ReceiveTimeout; } set { Socket.ReceiveTimeout = value; } }

        public bool EnableBroadcast { get { return Socket.EnableBroadcast; } set { Socket.EnableBroadcast = value; } }

        /// <summary>
        /// Set once by Dispose, before the socket is closed; the End delegates of every async
        /// method read it.
        /// </summary>
        private bool _disposed;

        public UdpClient()
        {
            Socket = new Socket(SocketType.Dgram, ProtocolType.Udp);
            Socket.DisableCloseConnectionException();
        }

        /// <summary>
        /// For UDP, connecting sends no packets: it records the peer that Send targets and limits
        /// which senders Receive accepts.
        /// </summary>
        public void Connect(IPEndPoint remoteEndPoint)
        {
            Socket.Connect(remoteEndPoint);
        }

        public void Connect(IPAddress address, int port)
        {
            Socket.Connect(address, port);
        }

        public void Connect(string host, int port)
        {
            // The host name is resolved by Socket.Connect itself before the peer is recorded.
            Socket.Connect(host, port);
        }

        public Task ConnectAsync(IPEndPoint remoteEndPoint)
        {
            return ConnectAsync(remoteEndPoint, CancellationToken.None);
        }

        public Task ConnectAsync(IPEndPoint remoteEndPoint, CancellationToken token)
        {
            if (token.IsCancellationRequested)
                return Task.FromCanceled(token);
            // BeginConnect gets this as its state. After Dispose the end delegate skips
            // EndConnect, so the returned task completes without surfacing a connect result or
            // error.
            return Task.Factory.FromAsync((callback, state) => Socket.BeginConnect(remoteEndPoint, callback, this),
                (ar) => { if (!_disposed) Socket.EndConnect(ar); }, this);
        }

        public Task ConnectAsync(IPAddress address, int port)
        {
            return ConnectAsync(address, port, CancellationToken.None);
        }

        public Task ConnectAsync(IPAddress address, int port, CancellationToken token)
        {
            if (token.IsCancellationRequested)
                return Task.FromCanceled(token);
            return Task.Factory.FromAsync((callback, state) => Socket.BeginConnect(address, port, callback, this),
                (ar) => { if (!_disposed) Socket.EndConnect(ar); }, this);
        }

        public Task ConnectAsync(string host, int port)
        {
            return ConnectAsync(host, port, CancellationToken.None);
        }

        public Task ConnectAsync(string host, int port, CancellationToken token)
        {
            if (token.IsCancellationRequested)
                return Task.FromCanceled(token);
            return Task.Factory.FromAsync((callback, state) => Socket.BeginConnect(host, port, callback, this),
                (ar) => { if (!_disposed) Socket.EndConnect(ar); }, this);
        }

        /// <summary>
        /// Sends one datagram to the connected peer and returns the number of bytes sent.
        /// </summary>
        public int Send(byte[] buffer, int offset, int size)
        {
            return Socket.Send(buffer, offset, size, SocketFlags.None);
        }

        public Task<int> SendAsync(byte[] buffer, int offset, int size)
        {
            return SendAsync(buffer, offset, size, CancellationToken.None);
        }

        public Task<int> SendAsync(byte[] buffer, int offset, int size, CancellationToken token)
        {
            if (token.IsCancellationRequested)
                return Task.FromCanceled<int>(token);
            // Once _disposed is set the task yields 0 instead of calling EndSend on the disposed
            // socket.
            return Task<int>.Factory.FromAsync((callback, state) => Socket.BeginSend(buffer, offset, size, SocketFlags.None, callback, this),
                (ar) => _disposed ? 0 : Socket.EndSend(ar), this);
        }

        /// <summary>
        /// Reads one datagram from the connected peer into buffer starting at offset and returns
        /// its length.
        /// </summary>
        public int Receive(byte[] buffer, int offset, int size)
        {
            return Socket.Receive(buffer, offset, size, SocketFlags.None);
        }

        public Task<int> ReceiveAsync(byte[] buffer, int offset, int size)
        {
            return ReceiveAsync(buffer, offset, size, CancellationToken.None);
        }

        public Task<int> ReceiveAsync(byte[] buffer, int offset, int size, CancellationToken token)
        {
            if (token.IsCancellationRequested)
                return Task.FromCanceled<int>(token);
            // As with SendAsync, a receive still pending at Dispose completes with 0 rather than
            // calling EndReceive.
            return Task<int>.Factory.FromAsync((callback, state) => Socket.BeginReceive(buffer, offset, size, SocketFlags.None, callback, state),
                (ar) => _disposed ? 0 : Socket.EndReceive(ar), this);
        }

        public void Close()
        {
            // Both directions are shut down before the socket is closed.
            Socket.Shutdown(SocketShutdown.Both);
            Socket.Close();
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                // The flag is set before Close so that End delegates triggered by the closing
                // socket already see it. A second Dispose call does nothing.
                _disposed = true;
                Close();
                Socket.Dispose();
            }
        }
    }
}
