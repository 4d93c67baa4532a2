/*
 * Contract for building the M-SEARCH request for a search target and wait time.
 */
using Nokia.DeviceHub.Discovery.Common.Implementation;
using System.Net.Sockets;

namespace Nokia.DeviceHub.Discovery.UPnP
{
    public interface IUPnPMessageBuilder
    {
        UdpMessage GetMSearchMessage(string searchTerm, int waitTime);
    }
}
