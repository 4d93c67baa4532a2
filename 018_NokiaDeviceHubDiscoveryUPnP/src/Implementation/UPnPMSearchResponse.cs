/*
 * Settable implementation of IMSearchResponse that the parser fills from the st, location, server
 * and usn headers of an accepted reply.
 */
namespace Nokia.DeviceHub.Discovery.UPnP.Implementation
{
    public class UPnPMSearchResponse : IMSearchResponse
    {
        public bool HttpStatusSuccess { get; set; }
        public string ST { get; set; }
        public string Location { get; set; }
        public string Server { get; set; }
        public string USN { get; set; }
    }
}
