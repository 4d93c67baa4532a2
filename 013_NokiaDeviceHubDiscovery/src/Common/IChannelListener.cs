/*
 * Contract for a channel listener: Start begins listening, ChannelEvent reports activity through
 * the ChannelActivity delegate, and IsListening and Identifier describe the listener.
 */
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Common;
using System.Net.Sockets;

namespace Nokia.DeviceHub.Discovery.Common
{
    public delegate void ChannelActivity(object sender, ChannelActivityEventArgs e);

    public interface IChannelListener
    {
        event ChannelActivity ChannelEvent;

        string Identifier { get; }

        bool IsListening { get; }

        void Start();
    }
}
