using System;
using System.IO.IsolatedStorage;
using System.Linq;
using AnalyticsCollector;
using Newtonsoft.Json.Linq;
using Nokia.Analytics;
using Nokia.Service.Analytics;
using Nokia.Utilities.Culture;
using Nokia.Utilities.Phone.Device;
using Xunit;

namespace Analytics.Tests
{
    /// <summary>
    /// One collector stand-in for the test run; the libraries are pointed at it through their
    /// configuration-service setting. Each test uses its own client key.
    /// </summary>
    internal static class Backend
    {
        public static readonly CollectorServer Collector = Start();

        private static CollectorServer Start()
        {
            // A clean application store, so no configuration cached by an earlier run (with an
            // earlier collector's address) is used.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                store.Remove();
            }
            CollectorServer collector = new CollectorServer().Start();
            Nokia.InAppAnalytics.Analytics.ConfigurationServiceUri = collector.BaseUri;
            Nokia.Analytics.AnalyticsHandle.ConfigurationServiceUri = collector.BaseUri;
            return collector;
        }

        public const string AppKey = "analytics-tests";
        public const string AppName = "Nokia.Service.Analytics"; // the client name 039's engine registers
        public const string AppVersion = "1.0";

        private static IAnalyticsEngine engine;

        /// <summary>
        /// 039's engine as the phone app builds it, launched: it registers, initializes and starts
        /// the one application client a process may have in 022.
        /// </summary>
        public static IAnalyticsEngine Engine
        {
            get
            {
                if (engine == null)
                {
                    engine = new AnalyticsEngineProvider(new Settings(), new Device(), new Culture()).Create();
                    engine.Launch("Home");
                }
                return engine;
            }
        }

        /// <summary>
        /// The application client of 022 that the engine drives.
        /// </summary>
        public static Nokia.InAppAnalytics.Analytics App
        {
            get
            {
                _ = Engine;
                return Nokia.InAppAnalytics.Analytics.Instance(AppKey, AppName, AppVersion);
            }
        }

        /// <summary>
        /// Sets the user's consent the way the app does. The library applies a change to the open
        /// session on its broadcast thread, so this waits for that; an opt-in applies from the
        /// next session, so the session is then restarted.
        /// </summary>
        public static void SetConsent(bool optedIn)
        {
            if (App.LoggingEnabled == optedIn)
            {
                return;
            }
            App.LoggingEnabled = optedIn;
            System.Threading.Thread.Sleep(1000);
            if (optedIn)
            {
                App.Stop("Home");
                App.Start("Home");
            }
        }

        private static AnalyticsHandleAsyncProxy accessories;

        /// <summary>
        /// 002's application client as the accessories app's DeviceHubAnalytics (010) builds it:
        /// asynchronously through a proxy that starts the session on the "Init" screen, with a
        /// bundle of one event and the user opted in; returned once the session's start has
        /// reached the collector.
        /// </summary>
        public static AnalyticsHandleAsyncProxy Accessories
        {
            get
            {
                if (accessories == null)
                {
                    var proxy = new AnalyticsHandleAsyncProxy();
                    var constructed = new System.Threading.ManualResetEventSlim();
                    proxy.HandleConstructionNotification += e => constructed.Set();
                    AnalyticsHandle.BeginGetInstanceAsync("accessories-tests", "DeviceHubAnalytics", "1.0", proxy);
                    proxy.Start("Init");
                    Assert.True(constructed.Wait(TimeSpan.FromSeconds(20)));
                    proxy.Handle.Configuration.MinimumBundleSize = 1;
                    proxy.Handle.PrivacyInfo.ApplicationSpecificConsent = AnalyticsConsentStatus.OptedIn;
                    Assert.NotNull(ReceivedEvent("Init", "sessionStart"));
                    accessories = proxy;
                }
                return accessories;
            }
        }

        /// <summary>
        /// The event (by screen and name) as the collector received it, or null after the timeout.
        /// </summary>
        public static JObject ReceivedEvent(string screen, string eventName, int seconds = 20)
        {
            Func<ReceivedBatch, JObject> find = b => b.Envelope["b"].OfType<JObject>()
                .FirstOrDefault(e => (string)e["s"] == screen && (string)e["ev"] == eventName);
            return Collector.WaitForBatch(b => find(b) != null, TimeSpan.FromSeconds(seconds))
                ? Collector.Batches.Select(find).Last(e => e != null)
                : null;
        }

        public static string NewName(string name)
        {
            return name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public static bool Received(string eventName, int seconds = 20)
        {
            return Collector.WaitForBatch(b => b.EventNames.Contains(eventName), TimeSpan.FromSeconds(seconds));
        }
    }

    internal sealed class Settings : IAnalyticsCollectorSettings
    {
        public string Key { get { return Backend.AppKey; } }

        public string Version { get { return Backend.AppVersion; } }
    }

    internal sealed class Culture : IApplicationCulture
    {
        public event EventHandler CultureChanged { add { } remove { } }

        public string Language { get { return "en"; } }

        public string Territory { get { return "GB"; } }
    }

    internal sealed class Device : IDeviceIdentifiers
    {
        public string FirmwareVersion { get { return "1"; } }
        public string HardwareVersion { get { return "1"; } }
        public string Imei { get { return string.Empty; } }
        public string Imsi { get { return string.Empty; } }
        public string Manufacturer { get { return "StandIn"; } }
        public string Mcc { get { return "234"; } }
        public string Mnc { get { return "15"; } }
        public string Model { get { return "StandInPhone"; } }
        public string Msin { get { return string.Empty; } }
        public string NetworkMcc { get { return "234"; } }
        public string NetworkMnc { get { return "15"; } }

        public void Refresh(bool force = false)
        {
        }
    }

    [CollectionDefinition("analytics", DisableParallelization = true)]
    public class AnalyticsCollection
    {
    }
}
