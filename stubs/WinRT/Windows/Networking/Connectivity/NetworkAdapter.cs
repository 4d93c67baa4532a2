// Stand-in for Windows.Networking.Connectivity.NetworkAdapter (Windows Runtime).
namespace Windows.Networking.Connectivity
{
    public sealed class NetworkAdapter
    {
        internal NetworkAdapter(uint ianaInterfaceType)
        {
            this.IanaInterfaceType = ianaInterfaceType;
        }

        /// <summary>IANA interface type: 6 Ethernet, 71 Wi-Fi, 243/244 mobile broadband.</summary>
        public uint IanaInterfaceType { get; private set; }
    }
}
