using System;
using System.Net.Sockets;

namespace Network
{
    public static class SocketExtensions
    {
        private const int SIO_UDP_CONNRESET = unchecked((int)0x9800000C);

        /// <summary>
        /// Keeps an ICMP port-unreachable from surfacing as a receive error on a UDP socket
        /// (Windows only; other systems do not report it on unconnected sockets).
        /// </summary>
        public static void DisableCloseConnectionException(this Socket socket)
        {
            if (OperatingSystem.IsWindows())
            {
                socket.IOControl(SIO_UDP_CONNRESET, new byte[4], null);
            }
        }
    }
}
