// Stand-in for the analytics native component's registry bridge (NokiaAnalyticsNative.CNARegistryBridge).
using System.Collections.Generic;

namespace NokiaAnalyticsNative
{
    /// <summary>
    /// Reads device registry values. This machine has no device registry: every value reads
    /// as empty unless a test stored one in Values.
    /// </summary>
    public sealed class CNARegistryBridge
    {
        public static readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public string GetRegistryValue(string registryKey, string registryValue)
        {
            string value;
            lock (Values)
            {
                return Values.TryGetValue(registryKey + "\\" + registryValue, out value) ? value : string.Empty;
            }
        }
    }
}
