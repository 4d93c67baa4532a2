/*
 * Declares the handler signature that IUdpClient's SendMessageDone event uses.
 */
namespace Nokia.DeviceHub.Discovery.Common
{
    public delegate void UdpClientDoneEventHandler(object sender, UdpClientDoneEventArgs e);
}
