// Stand-in for Windows.Networking.Connectivity.ConnectionProfile (Windows Runtime).
namespace Windows.Networking.Connectivity
{
    public sealed class ConnectionProfile
    {
        private readonly NetworkConnectivityLevel level;

        internal ConnectionProfile(string name, NetworkConnectivityLevel level, NetworkAdapter adapter)
        {
            this.ProfileName = name;
            this.level = level;
            this.NetworkAdapter = adapter;
        }

        public string ProfileName { get; private set; }

        public NetworkAdapter NetworkAdapter { get; private set; }

        public NetworkConnectivityLevel GetNetworkConnectivityLevel()
        {
            return this.level;
        }
    }
}
