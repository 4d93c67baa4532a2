// Stand-in for the native address resolver: answers from the "ip mac" lines of the file DEVICEHUB_ARP names,
// else gives each loopback address a fixed locally administered address; other addresses are not found (error 1).
using System;
using System.IO;
using System.Net;

namespace Nokia_DeviceHub_AddressResolver
{
    public sealed class MacAddressResolver : IMacAddressResolver
    {
        public string ResolveMacAddress(string ipAddress, out int error)
        {
            error = 0;
            var table = Environment.GetEnvironmentVariable("DEVICEHUB_ARP");
            if (!string.IsNullOrEmpty(table) && File.Exists(table))
            {
                foreach (var line in File.ReadAllLines(table))
                {
                    var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 2 && parts[0] == ipAddress)
                    {
                        return parts[1];
                    }
                }
            }
            IPAddress address;
            if (IPAddress.TryParse(ipAddress, out address) && IPAddress.IsLoopback(address))
            {
                var b = address.GetAddressBytes();
                return string.Format("02:00:{0:X2}:{1:X2}:{2:X2}:{3:X2}", b[0], b[1], b[2], b[3]);
            }
            error = 1;
            return string.Empty;
        }
    }
}
