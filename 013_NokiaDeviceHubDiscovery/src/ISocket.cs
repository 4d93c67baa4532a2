/*
 * Minimal UDP socket surface. Closed lets callers skip operations, and the async methods return
 * the socket's pending flag.
 */
using System.Net.Sockets;

namespace Nokia.DeviceHub.Discovery
{
    public interface ISocket
    {
        bool Closed { get; }
        int ReceiveBufferSize { get; set; }
        int SendBufferSize { get; set; }

        bool ReceiveFromAsync(SocketAsyncEventArgs e);

        bool SendToAsync(SocketAsyncEventArgs e);

        void Close();

        void Dispose();
    }
}
