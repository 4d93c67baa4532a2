/*
 * Contract for the parsed header values of one M-SEARCH reply.
 */
namespace Nokia.DeviceHub.Discovery.UPnP
{
    public interface IMSearchResponse
    {
        bool HttpStatusSuccess { get; }
        string ST { get; }
        string Location { get; }
        string Server { get; }
        string USN { get; }
    }
}
