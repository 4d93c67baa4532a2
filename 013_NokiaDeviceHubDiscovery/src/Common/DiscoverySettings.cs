using System;
using System.Net;

namespace Nokia.DeviceHub.Discovery.Common
{
    /// <summary>
    /// Where multicast discovery is sent. The setting DEVICEHUB_DISCOVERY_ADDRESS replaces the fixed
    /// group address (e.g. 127.0.0.1 to reach devices answering on this machine), and
    /// DEVICEHUB_DISCOVERY_PORT_&lt;port&gt; replaces a fixed port.
    /// </summary>
    public static class DiscoverySettings
    {
        public const string AddressSetting = "DEVICEHUB_DISCOVERY_ADDRESS";
        public const string PortSettingPrefix = "DEVICEHUB_DISCOVERY_PORT_";

        public static string GroupAddress(string fixedAddress)
        {
            string address = Environment.GetEnvironmentVariable(AddressSetting);
            return string.IsNullOrWhiteSpace(address) ? fixedAddress : address.Trim();
        }

        public static int Port(int fixedPort)
        {
            int port;
            string value = Environment.GetEnvironmentVariable(PortSettingPrefix + fixedPort);
            return int.TryParse(value, out port) && port > 0 && port < 65536 ? port : fixedPort;
        }

        public static IPEndPoint Endpoint(string fixedAddress, int fixedPort)
        {
            return new IPEndPoint(IPAddress.Parse(GroupAddress(fixedAddress)), Port(fixedPort));
        }
    }
}
