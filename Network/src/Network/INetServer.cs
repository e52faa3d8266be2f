/*
 * Contract for a listening server that reports connections through OnAddConnection and
 * OnRemoveConnection between Start and Stop.
 */
using System;
using System.Net;

namespace Network
{
    public interface INetServer
    {
        IPEndPoint LocalEndPoint { get; }

        Action<INetServer, INetConnection> OnAddConnection { get; set; }
        Action<INetServer, INetConnection> OnRemoveConnection { get; set; }

        void Start(string host, int port);
        void Stop();
    }
}
