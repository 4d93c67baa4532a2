using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using Newtonsoft.Json.Linq;
using Xunit;
using InApp = Nokia.InAppAnalytics.Analytics;

namespace Analytics.Tests
{
    [Collection("analytics")]
    public class InAppAnalyticsRuleTests
    {
        [DataContract]
        public class Names
        {
            [DataMember]
            public List<string> Items { get; set; }
        }

        [Fact]
        public void AListWithAnEmptyEntryIsStoredAndReadBack()
        {
            object serializer = typeof(InApp).Assembly.GetType("Nokia.InAppAnalytics.Internal.Serialization.NACSerializerFactory")
                .GetProperty("BinarySerializer").GetValue(null);
            Type type = serializer.GetType();

            byte[] data = (byte[])type.GetMethod("SerializeRaw").Invoke(serializer, new object[] { new Names { Items = new List<string> { "a", null, "b" } } });
            var read = (Names)type.GetMethod("Deserialize", new[] { typeof(byte[]), typeof(Type) }).Invoke(serializer, new object[] { data, typeof(Names) });

            Assert.Equal(new[] { "a", null, "b" }, read.Items);
        }

        [Fact]
        public void EventsAreHeldUntilTheBundleIsFullThenSentTogether()
        {
            InApp analytics = Backend.App;
            Backend.SetConsent(true);
            analytics.MinimumBundleSize = 3;
            string[] names = { Backend.NewName("A"), Backend.NewName("B"), Backend.NewName("C") };

            analytics.LogEvent(InApp.EventTypes.ActivityEvent, "Home", names[0]);
            analytics.LogEvent(InApp.EventTypes.ActivityEvent, "Home", names[1]);
            Assert.False(Backend.Received(names[0], 2));

            analytics.LogEvent(InApp.EventTypes.ActivityEvent, "Home", names[2]);
            Assert.True(Backend.Collector.WaitForBatch(b => names.All(b.EventNames.Contains), System.TimeSpan.FromSeconds(20)));
        }

        [Fact]
        public void WithoutConsentOnlyPrimaryDataIsSent()
        {
            InApp analytics = Backend.App;
            analytics.MinimumBundleSize = 1;
            Backend.SetConsent(false);
            string activity = Backend.NewName("Activity");
            string primary = Backend.NewName("Primary");
            try
            {
                analytics.LogEvent(InApp.EventTypes.ActivityEvent, "Home", activity);
                analytics.LogEvent(InApp.EventTypes.PrimaryDataEvent, "Home", primary);

                Assert.True(Backend.Received(primary));
                Assert.DoesNotContain(Backend.Collector.Batches, b => b.EventNames.Contains(activity));
            }
            finally
            {
                Backend.SetConsent(true);
            }
        }

        [Fact]
        public void AnUploadTheCollectorCouldNotTakeIsRetried()
        {
            InApp analytics = Backend.App;
            Backend.SetConsent(true);
            analytics.MinimumBundleSize = 1;
            string first = Backend.NewName("First");
            Backend.Collector.FailNextUploads(1, HttpStatusCode.ServiceUnavailable, first);

            analytics.LogEvent(InApp.EventTypes.ActivityEvent, "Home", first);
            Assert.False(Backend.Received(first, 3));

            analytics.LogEvent(InApp.EventTypes.ActivityEvent, "Home", Backend.NewName("Second"));
            Assert.True(Backend.Received(first));
        }

        [Fact]
        public void AnUploadTheCollectorRejectedIsDropped()
        {
            InApp analytics = Backend.App;
            Backend.SetConsent(true);
            analytics.MinimumBundleSize = 1;
            string rejected = Backend.NewName("Rejected");
            string next = Backend.NewName("Next");
            Backend.Collector.FailNextUploads(1, HttpStatusCode.BadRequest, rejected);

            analytics.LogEvent(InApp.EventTypes.ActivityEvent, "Home", rejected);
            Assert.False(Backend.Received(rejected, 3));

            analytics.LogEvent(InApp.EventTypes.ActivityEvent, "Home", next);
            Assert.True(Backend.Received(next));
            Assert.DoesNotContain(Backend.Collector.Batches, b => b.EventNames.Contains(rejected));
        }

        [Fact]
        public void EventsReachTheCollectorUnderTheProtocolsShortNamesWithTheirParameters()
        {
            InApp analytics = Backend.App;
            Backend.SetConsent(true);
            analytics.MinimumBundleSize = 1;
            string play = Backend.NewName("Play");

            analytics.LogEvent(InApp.EventTypes.ActivityEvent, "Home", play, new Dictionary<string, string> { { "track", "7" } });

            Assert.True(Backend.Received(play));
            JObject sent = Backend.Collector.Batches.SelectMany(b => b.Envelope["b"]).Cast<JObject>().Single(e => (string)e["ev"] == play);
            Assert.Equal("Home", (string)sent["s"]);
            Assert.Equal(3, (int)sent["et"]);
            Assert.Equal("7", (string)sent["tt"]["track"]);
            Assert.False(string.IsNullOrEmpty((string)sent["si"]));
        }
    }
}
