/*
 * Property bag for one UPnP service entry: its type and id, plus its SCPD, control and event
 * subscription URLs.
 */
namespace Nokia.DeviceHub.Discovery.UPnP.Implementation
{
    public class UPnPService
    {
        public string ServiceType { get; set; }
        public string ServiceId { get; set; }
        public string SCPDURL { get; set; }
        public string ControlURL { get; set; }
        public string EventSubURL { get; set; }
    }
}
