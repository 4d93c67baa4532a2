/*
 * Hands out UDP sockets, wrapped as ISocket, through GetUdpSocket.
 */
namespace Nokia.DeviceHub.Discovery
{
    public interface ISocketBuilder
    {
        ISocket GetUdpSocket();
    }
}
