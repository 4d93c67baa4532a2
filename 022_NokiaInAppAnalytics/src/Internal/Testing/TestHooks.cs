/*
 * Hooks that let tests adjust internal analytics state. Most methods here have empty bodies.
 * AdjustOTAConfig does real work: under the client's lock, it switches the global configuration
 * server release type and marks that client's over-the-air configuration expired. IsIdle always
 * reports true.
 */
using System.Net;
using Nokia.InAppAnalytics.Internal.Communication;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Metrics;
using Nokia.InAppAnalytics.Internal.Queue;
using Nokia.InAppAnalytics.Internal.Queue.Private;
using Nokia.InAppAnalytics.Internal.Data;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Data.Framework;

namespace Nokia.InAppAnalytics.Internal.Testing
{
    /// <summary>
    /// A class to manipulate various internal characteristics of Analytics for testing purposes.
    /// </summary>
    internal static class TestHooks
    {
        private static readonly object TheLock = new object();

        private static readonly System.Collections.Generic.Dictionary<ClientInfo, WorkQueueEvent> TheClientStates = new System.Collections.Generic.Dictionary<ClientInfo,WorkQueueEvent>();

        /// <summary>
        /// Conditional on ENABLE_UNIT_TESTING, so the compiler drops calls to Kick unless that
        /// symbol is defined.
        /// </summary>
        [System.Diagnostics.Conditional("ENABLE_UNIT_TESTING")]
        static public void Kick()
        {
        }



        public static void ClearAllInstances()
        {
            // These entry and exit lines are produced only when TestCode is enabled in the logging
            // configuration.
            LoggingManager.InfoEntry(LogCategory.TestCode);
            LoggingManager.InfoExit(LogCategory.TestCode);
        }

        

        public static void ClearAllPersistentData()
        {
        }

        public static void ResetNetworking()
        {
        }

        public static void SetNetworkingRequestDelay(int milliseconds)
        {
        }

        public static void SetCannedHttpStatusCode(HttpStatusCode statusCode)
        {
        }

        public static void SetCannedDownloadResponse(string response, string forClientKey = null)
        {
        }

        public enum ServerConfiguration
        {
            Production,
            Staging
        }

        public static void AdjustOTAConfig(Analytics analytics, ServerConfiguration config)
        {
            ClientData client = analytics.Data.ClientSpecificData;
            // The client's lock makes the switch and the expiry one step for this client's data.
            // ServerReleaseType itself is static and shared by every client.
            lock (client.Lock)
            {
                switch (config)
                {
                    case ServerConfiguration.Production:
                    // Any value other than Staging, including an undefined enum value, selects
                    // production.
                    default:
                        NetworkRequestConfigurator.ServerReleaseType = NetworkRequestConfigurator.ConfigurationServerReleaseType.Production;
                        break;
                    case ServerConfiguration.Staging:
                        NetworkRequestConfigurator.ServerReleaseType = NetworkRequestConfigurator.ConfigurationServerReleaseType.Staging;
                        break;
                }
                client.OverTheAirConfig.SetExpired();
            }
        }
        /// <summary>
        /// Always true; no queue state is inspected.
        /// </summary>
        public static bool IsIdle { get { return true; } }


    }
}
