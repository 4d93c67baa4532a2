using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Collections.Generic;
using Nokia.Analytics.Internal.Communication;
using Nokia.Analytics.Internal.Data;
using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Data.Framework;
using Nokia.Analytics.Internal.Enums;
using Nokia.Analytics.Internal.Logging;
using Nokia.Analytics.Internal.Common;
using Nokia.Analytics.Internal.Platform;
using Nokia.Analytics.Internal.Privacy.Consent.Framework;
using Nokia.Analytics.Internal.Queue;
using Nokia.Analytics.Internal.Storage;


namespace Nokia.Analytics.Internal.Testing
{
    /// <summary>
    /// Most members here have empty bodies, so calling them changes no state; only
    /// SetDefaultConsent and AdjustOTAConfig act on shared data.
    /// </summary>
    internal static class TestHooks
    {
        // Private fields.
        private static readonly Object TheLock = new Object();
        /// <summary>
        /// Keyed by ClientInfo, so duplicate keys follow that type's equality; no member shown
        /// reads or writes this map.
        /// </summary>
        private static readonly Dictionary<ClientInfo, WorkQueueEvent> TheClientStates = new Dictionary<ClientInfo, WorkQueueEvent>();

        // The kick method is only called if the hooks are enabled.
        [Conditional("FEATURE_UNIT_TEST_HOOKS")]
        public static void Kick()
        {
        }

        // Clears all instances.
        public static void ClearAllInstances()
        {
        }

        // Resets the primary consent mechanism.
        public static void ClearPlatformTelephonyEngine()
        {
        }

        // Clears all persistent data.
        public static void ClearAllPersistentData()
        {
        }

        // Resets the networking.
        public static void ResetNetworking()
        {
        }

        // Sets the delay for networking requests.
        public static void SetNetworkingRequestDelay(int milliseconds)
        {
        }

        // Sets the canned HTTP status code.
        public static void SetCannedHttpStatusCode(HttpStatusCode statusCode)
        {
        }

        // Sets the canned download response.
        public static void SetCannedDownloadResponse(string response, string forClientKey = null)
        {
        }

        // Sets the canned primary consent registry value.
        public static void SetCannedPrimaryConsentRegistryValue(PrimaryConsentStatus value)
        {
        }

        // Sets the canned primary consent registry value.
        public static void SetCannedPrimaryConsentRegistryValue(string value)
        {
        }

        // Sets the canned primary consent empty registry value.
        public static void SetCannedPrimaryConsentEmptyRegistryValue()
        {
        }

        // Sets the canned secondary consent registry value.
        public static void SetCannedSecondaryConsentRegistryValue(AnalyticsConsentStatus value)
        {
        }

        // Sets the canned secondary consent registry value.
        public static void SetCannedSecondaryConsentRegistryValue(string value)
        {
        }

        // Sets the canned secondary consent empty registry value.
        public static void SetCannedSecondaryConsentEmptyRegistryValue()
        {
        }

        // Sets the default consent.
        [Conditional("FEATURE_UNIT_TEST_HOOKS")]
        public static void SetDefaultConsent()
        {
            // The consent reset is taken under the process-wide data lock so no other thread sees
            // a half-replaced consent state.
            var data = DataManager.ProcessGlobalData;
            lock (data.Lock)
            {
                // A fresh ConsentState replaces the old object rather than mutating it, so holders
                // of the old reference keep the old values.
                data.Privacy.ConsentStatus = new ConsentState();
            }
        }

        // Updates the consent.
        public static void UpdateConsent(bool recreateConsentSource = true, bool refreshGlobalConsent = true)
        {
        }

        // Sets the canned device ID.
        public static void SetCannedDeviceId(string value)
        {
        }

        // Sets the canned cached device ID.
        public static void SetCannedCachedDeviceId(string value)
        {
        }

        // Reloads the device IDs.
        public static void ReloadDeviceIds()
        {
        }

        /// <summary>
        /// The numeric values are explicit so a cast from an int maps 0 to Production and 1 to
        /// Staging.
        /// </summary>
        public enum ServerConfiguration
        {
            Production = 0,
            Staging = 1
        }

        // Adjusts the OTA configuration.
        public static void AdjustOTAConfig(AnalyticsHandle analytics, ServerConfiguration config)
        {
            // Locks the per-client data, but the server release type set below is a static on
            // NetworkRequestConfigurator, so the switch affects every client.
            var data = analytics.Data.ClientSpecificData;
            lock (data.Lock)
            {
                switch (config)
                {
                    case ServerConfiguration.Production:
                    // Any out-of-range value, such as (ServerConfiguration)7, falls through to
                    // Production.
                    default:
                        NetworkRequestConfigurator.ServerReleaseType = NetworkRequestConfigurator.ConfigurationServerReleaseType.Production;
                        break;
                    case ServerConfiguration.Staging:
                        NetworkRequestConfigurator.ServerReleaseType = NetworkRequestConfigurator.ConfigurationServerReleaseType.Staging;
                        break;
                }
                // Expiring the over-the-air config after changing the server type lets the next
                // fetch come from the newly chosen server rather than serving the cached one.
                data.OverTheAirConfig.SetExpired();
            }
        }

        // Throws an out-of-disk-space exception if one is configured to be thrown.
        public static void ThrowOutOfDiskSpaceIfSet()
        {
        }

        // Gets whether or not the manager is idle.
        public static bool IsIdle { get { return true; } }
    }
}
