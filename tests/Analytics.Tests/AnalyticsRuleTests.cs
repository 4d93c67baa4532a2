using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Nokia.Analytics;
using Xunit;

namespace Analytics.Tests
{
    /// <summary>
    /// 002's own rules: consent, the session's start and stop, work done on its queue.
    /// </summary>
    [Collection("analytics")]
    public class AnalyticsRuleTests
    {
        [Fact]
        public void OptingOutIsReportedAndUsageEventsStop()
        {
            AnalyticsHandleAsyncProxy proxy = Backend.Accessories;
            string secret = Backend.NewName("Secret");
            try
            {
                proxy.Handle.PrivacyInfo.ApplicationSpecificConsent = AnalyticsConsentStatus.OptedOut;
                proxy.LogUserActivity("Devices", secret);

                Assert.NotNull(Backend.ReceivedEvent("aac.privacy.consent.change", "aac.privacy.consent.optOut"));
                Assert.Null(Backend.ReceivedEvent("Devices", secret, 4));
            }
            finally
            {
                proxy.Handle.PrivacyInfo.ApplicationSpecificConsent = AnalyticsConsentStatus.OptedIn;
            }
        }

        [Fact]
        public void AfterStopEventsAreDroppedUntilTheNextStartOpensANewSession()
        {
            AnalyticsHandleAsyncProxy proxy = Backend.Accessories;
            string screen = Backend.NewName("Devices");
            proxy.LogUserActivity(screen, "before");
            string firstSession = (string)Backend.ReceivedEvent(screen, "before")["si"];

            proxy.Stop(screen);
            proxy.LogUserActivity(screen, "between");
            proxy.Start(screen);
            proxy.LogUserActivity(screen, "after");

            Assert.NotEqual(firstSession, (string)Backend.ReceivedEvent(screen, "after")["si"]);
            Assert.Equal(firstSession, (string)Backend.ReceivedEvent(screen, "appClose")["si"]);
            Assert.Null(Backend.ReceivedEvent(screen, "between", 1));
        }

        [Fact]
        public void AQueuedStopEndsTheSessionWithItsReason()
        {
            AnalyticsHandleAsyncProxy proxy = Backend.Accessories;
            string screen = Backend.NewName("Devices");

            typeof(AnalyticsHandle).GetMethod("QueueSessionStop", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(proxy.Handle, new object[] { screen, "appExit" });
            proxy.Start(screen); // queued behind the stop

            Assert.NotNull(Backend.ReceivedEvent(screen, "appExit"));
        }

        [Fact]
        public void ActivationIsLoggedInTheOpenSession()
        {
            AnalyticsHandleAsyncProxy proxy = Backend.Accessories;
            string screen = Backend.NewName("Settings");

            AnalyticsHandle.Deactivate(screen);
            AnalyticsHandle.Activate(screen);
            proxy.LogUserActivity(screen, "back");

            Assert.NotNull(Backend.ReceivedEvent(screen, "appDeactivated"));
            Assert.NotNull(Backend.ReceivedEvent(screen, "appActivated"));
        }

        [Fact]
        public void AnEventLoggedWhileTheHandleArrivesIsSent()
        {
            _ = Backend.Accessories;
            string screen = Backend.NewName("Devices");
            var source = new AnalyticsHandleAsyncProxy();
            AnalyticsHandleAsyncInstanceArgs ready = null;
            var constructed = new ManualResetEventSlim();
            source.HandleConstructionNotification += e => { ready = e; constructed.Set(); };
            AnalyticsHandle.BeginGetInstanceAsync("accessories-tests", "DeviceHubAnalytics", "1.0", source);
            Assert.True(constructed.Wait(TimeSpan.FromSeconds(20)));

            // The event is logged while no handle is there yet; it reaches the queue's lock only
            // after the handle has come and the queue has been flushed.
            var proxy = new AnalyticsHandleAsyncProxy();
            object proxyLock = typeof(AnalyticsHandleAsyncProxy).GetField("proxyLock", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(proxy);
            var logger = new Thread(() => proxy.LogUserActivity(screen, "late"));
            lock (proxyLock)
            {
                logger.Start();
                while ((logger.ThreadState & ThreadState.WaitSleepJoin) == 0)
                {
                    Thread.Sleep(10);
                }
                proxy.HandleConstructed(null, ready);
            }
            logger.Join();

            Assert.NotNull(Backend.ReceivedEvent(screen, "late"));
        }

        [Fact]
        public void AnInstanceRequestWithAnEmptyVersionIsAnsweredOnceAsInvalid()
        {
            var proxy = new AnalyticsHandleAsyncProxy();
            var results = new List<AnalyticsHandleAsyncInstanceArgs.Result>();
            proxy.HandleConstructionNotification += e => { lock (results) { results.Add(e.ConstructionResult); } };

            AnalyticsHandle.BeginGetInstanceAsync(Backend.NewName("empty-version"), "DeviceHubAnalytics", string.Empty, proxy);
            Thread.Sleep(3000); // time for a registration task, had one been started, to answer too

            lock (results)
            {
                Assert.Equal(new[] { AnalyticsHandleAsyncInstanceArgs.Result.ClientArgumentsInvalid }, results);
            }
            Assert.Null(proxy.Handle);
        }
    }
}
