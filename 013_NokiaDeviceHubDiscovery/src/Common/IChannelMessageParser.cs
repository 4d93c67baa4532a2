/*
 * Turns the text of one received channel datagram into a ChannelMessage.
 */
namespace Nokia.DeviceHub.Discovery.Common
{
    public interface IChannelMessageParser
    {
        ChannelMessage Parse(string message);
    }
}
