/*
 * Builds IPv4 UDP sockets wrapped in DHSocket. Each call first closes the previously built socket
 * if it is still open, so older sockets from this builder are closed when a new one is made.
 */
using System.Net.Sockets;

namespace Nokia.DeviceHub.Discovery.Common.Implementation
{
    public class SocketBuilder : ISocketBuilder
    {
        private ISocket lastBuiltSocket;

        public ISocket GetUdpSocket()
        {
            if (lastBuiltSocket != null && !lastBuiltSocket.Closed)
            {
                lastBuiltSocket.Close();
            }
            lastBuiltSocket = new DHSocket(new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp));
            return lastBuiltSocket;
        }
    }
}
