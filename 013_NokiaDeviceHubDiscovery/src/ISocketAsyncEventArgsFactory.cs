/*
 * Supplies socket event-argument wrappers through GetSocketEventArgs.
 */
namespace Nokia.DeviceHub.Discovery
{
    public interface ISocketAsyncEventArgsFactory
    {
        DeviceHub.Discovery.Common.ISocketAsyncEventArgs GetSocketEventArgs();
    }
}
