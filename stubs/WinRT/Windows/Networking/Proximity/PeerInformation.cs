// Stand-in for Windows.Networking.Proximity.PeerInformation: a paired Bluetooth accessory as the proximity API
// lists it (host name "(AA:BB:CC:DD:EE:FF)").
namespace Windows.Networking.Proximity
{
    public sealed class PeerInformation
    {
        public PeerInformation(string displayName, HostName hostName)
        {
            DisplayName = displayName;
            HostName = hostName;
            Id = hostName == null ? string.Empty : hostName.RawName;
        }

        public string DisplayName { get; private set; }
        public HostName HostName { get; private set; }
        public string Id { get; private set; }
        public string ServiceName { get { return string.Empty; } }
    }
}
