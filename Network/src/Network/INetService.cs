/*
 * Contract for a named, typed service endpoint that reports readiness, hands received NetPackage
 * values to OnHandlePackage, and sends structs (userId defaults to 0) or raw segments.
 */
using System;
using System.Net;

namespace Network
{
    public interface INetService : IDisposable
    {
        string Name { get; }
        int Type { get; }

        bool IsReady { get; }

        IPEndPoint RemoteEndPoint { get; }
        IPEndPoint LocalEndPoint { get; }

        Action<INetService, NetPackage> OnHandlePackage { get; set; }

        bool Send<T>(T message, int userId = 0) where T : struct;
        bool Send<T>(ref T message, int userId = 0) where T : struct;
        bool Send(ArraySegment<byte> package);
        bool Send(ref ArraySegment<byte> package);
    }
}
