using System;
using System.Diagnostics;
using Windows.Security.Cryptography.Core;
using Windows.Security.Cryptography;
using Windows.Storage.Streams;

namespace Nokia.Analytics.Internal.Platform
{
    internal class PlatformRegistry
    {
        /// <summary>
        /// Retrieve the string value from the registry using 
        /// the cna dll.
        /// </summary>
        /// <param name="registryKey">Registry path containing the key</param>
        /// <param name="registryValue">Registry key name.</param>
        /// <param name="registryValueData">Data associated with the key</param>
        /// <returns>True, if the operation was successful. Otherwise, false.</returns>
        public static bool TryGetValue(string registryKey, string registryValue
                                        , out string registryValueData)
        {
            bool result = false;
            registryValueData = string.Empty;
            if (string.IsNullOrEmpty(registryKey))
                throw new ArgumentException("Parameter can't be NULL or empty.", "registryKey");

            if (string.IsNullOrEmpty(registryValue))
                throw new ArgumentException("Parameter can't be NULL or empty.", "registryValue");

            string value = string.Empty;
            try
            {
                // Every exception from the native bridge, including a failure to load it, is
                // swallowed and reported only as false.
                NokiaAnalyticsNative.CNARegistryBridge bridge = new NokiaAnalyticsNative.CNARegistryBridge();
                value = bridge.GetRegistryValue(registryKey, registryValue);

                result = true;
            }
            catch (Exception)
            {
            }

            // On failure the out value stays empty. On success it is whatever the bridge returned.
            registryValueData = value;
            return result;
        }

        /// <summary>
        /// Conditional("DEBUG") removes calls to this method from non-DEBUG builds. Constructing
        /// the bridge is enough to show whether the native DLL loads.
        /// </summary>
        [Conditional("DEBUG")]
        public static void TestAccessToNativeDll()
        {
            NokiaAnalyticsNative.CNARegistryBridge bridge = new NokiaAnalyticsNative.CNARegistryBridge();
        }
    }


    internal class PlatformRegistryDiagnostics
    {
        [Conditional("DEBUG")]
        public static void TestAccessToNativeDll()
        {

        }


    }
}
