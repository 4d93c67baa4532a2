// Stand-in for Windows.Networking.HostName.
namespace Windows.Networking
{
    public sealed class HostName
    {
        public HostName(string hostName)
        {
            RawName = hostName;
            DisplayName = hostName;
            Type = HostNameType.DomainName;
        }

        public HostName(string name, HostNameType type)
        {
            RawName = name;
            DisplayName = name;
            Type = type;
        }

        public string RawName { get; private set; }
        public string DisplayName { get; private set; }
        public string CanonicalName { get { return RawName; } }
        public HostNameType Type { get; private set; }

        public override string ToString()
        {
            return RawName;
        }
    }
}
