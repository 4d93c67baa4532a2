// Stand-in for Windows.Networking.Connectivity.NetworkInformation (Windows Runtime). The programs talk
// to stand-in servers on this machine, so the device counts as online (a wired connection with
// internet access) unless the WINRT_NETWORK environment variable says "offline" (or "local" for a
// network without internet access). The variable is read on every call; SetNetwork changes it and
// raises NetworkStatusChanged, as a real change of network would.
using System;

namespace Windows.Networking.Connectivity
{
    public static class NetworkInformation
    {
        /// <summary>Environment variable that sets the stand-in's network state.</summary>
        public const string NetworkVariable = "WINRT_NETWORK";

        public static event NetworkStatusChangedEventHandler NetworkStatusChanged;

        public static ConnectionProfile GetInternetConnectionProfile()
        {
            string state = (Environment.GetEnvironmentVariable(NetworkVariable) ?? string.Empty).Trim().ToLowerInvariant();
            switch (state)
            {
                case "offline":
                case "none":
                    return null;
                case "local":
                    return new ConnectionProfile("Local network", NetworkConnectivityLevel.LocalAccess, new NetworkAdapter(6));
                default:
                    return new ConnectionProfile("Ethernet", NetworkConnectivityLevel.InternetAccess, new NetworkAdapter(6));
            }
        }

        /// <summary>Host hook: changes the network state ("online", "local", "offline") and tells listeners.</summary>
        public static void SetNetwork(string state)
        {
            Environment.SetEnvironmentVariable(NetworkVariable, state);
            var handler = NetworkStatusChanged;
            if (handler != null)
            {
                handler(null);
            }
        }
    }
}
