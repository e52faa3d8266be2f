/*
 * Abstract client connection that keeps the checks common to every transport and leaves the actual
 * connect, disconnect and send to subclasses. Typed sends are packed with NetPackage.Pack, and
 * sends return false without packing while disconnected. Raw byte segments skip packing.
 * Subclasses report their state through NotifyConnected, NotifyDisconnected and HandlePackage,
 * which forward to the public callbacks.
 */
using System;

namespace Network
{
    /// <summary>
    /// Base of the client services: encodes messages into packages for DoSend, and turns received
    /// bytes into a NetPackage for OnHandlePackage. The package refers to the received buffer, so
    /// it is valid only during the call.
    /// </summary>
    public abstract class NetClientService : INetClientService
    {
        public abstract bool Connected { get; }

        public Action<INetClientService> OnConnected { get; set; }
        public Action<INetClientService> OnDisconnected { get; set; }
        public Action<INetClientService, NetPackage> OnHandlePackage { get; set; }

        public void Connect(string url)
        {
            this.DoConnect(url);
        }

        public void Disconnect()
        {
            this.DoDisconnect();
        }

        /// <summary>
        /// The by-value overload copies the struct once and forwards to the ref overload, which
        /// avoids further copies.
        /// </summary>
        public bool Send<T>(T message) where T : struct
        {
            return this.Send(ref message);
        }

        public bool Send<T>(ref T message) where T : struct
        {
            // Checked before packing, so no encoding work happens while disconnected.
            if (!this.Connected)
            {
                return false;
            }

            var package = NetPackage.Pack(ref message);
            return this.DoSend(ref package);
        }

        public bool Send(ArraySegment<byte> package)
        {
            return this.Send(ref package);
        }

        public bool Send(ref ArraySegment<byte> package)
        {
            return this.Connected && this.DoSend(ref package);
        }

        public virtual void Dispose()
        {
            // Clearing the callbacks drops the references to handlers; a subclass that overrides
            // Dispose needs to call this base method to keep that.
            this.OnConnected = null;
            this.OnDisconnected = null;
            this.OnHandlePackage = null;
        }

        protected abstract void DoConnect(string url);
        protected abstract void DoDisconnect();
        protected abstract bool DoSend(ref ArraySegment<byte> buffer);

        protected void NotifyConnected()
        {
            this.OnConnected?.Invoke(this);
        }

        protected void NotifyDisconnected()
        {
            this.OnDisconnected?.Invoke(this);
        }

        protected void HandlePackage(ref ArraySegment<byte> buffer)
        {
            // Buffers shorter than two bytes are dropped without notice, so NetPackage.Unpack only
            // sees at least two bytes.
            if (buffer.Count >= 2)
            {
                this.OnHandlePackage?.Invoke(this, NetPackage.Unpack(buffer));
            }
        }
    }
}
