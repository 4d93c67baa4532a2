/*
 * Each call creates new SocketAsyncEventArgs wrapped in DHSocketAsyncEventArgs, so Completed is
 * wired from the start.
 */
using System.Net.Sockets;

namespace Nokia.DeviceHub.Discovery.Common.Implementation
{
    public class SocketAsyncEventArgsFactory : ISocketAsyncEventArgsFactory
    {
        public ISocketAsyncEventArgs GetSocketEventArgs()
        {
            return new DHSocketAsyncEventArgs(new SocketAsyncEventArgs());
        }
    }
}
