using GarvaTo.Features.Account.Entitlements;
using Newtonsoft.Json.Linq;
using Nokia.Music.Private.Types.Config;
using Xunit;

namespace FeaturesGarvaTo.Tests
{
    /// <summary>
    /// What the user may do: the standard features until upgraded, the upgraded ones while
    /// upgraded, and nothing before either is known.
    /// </summary>
    public sealed class EntitlementTests
    {
        [Fact]
        public void UpgradedFeaturesApplyOnlyWhileUpgraded()
        {
            var entitlements = new UserEntitlements();
            Assert.Equal(0, entitlements.OfflineLimit);
            Assert.False(entitlements.CanUpgrade);

            entitlements.SetStandardEntitlement(new FeatureConfiguration { OfflineStationLimit = 4, IsCreateRadioEnabled = false });
            var upgraded = FeatureConfigurationFrom(@"{ ""createradioenabled"": true, ""offlinestations"": { ""unlimited"": true },
                ""tracksave"": { ""limit"": 50 } }");
            entitlements.SetUpgradedEntitlement(upgraded);
            Assert.True(entitlements.CanUpgrade);
            Assert.Equal(4, entitlements.OfflineLimit);

            entitlements.Upgrade();
            Assert.Equal(int.MaxValue, entitlements.OfflineLimit);
            Assert.True(entitlements.CreateRadio);
            Assert.Equal(50, entitlements.TrackSaveLimit.MaxTracksAllowed);

            entitlements.Downgrade();
            Assert.Equal(4, entitlements.OfflineLimit);
            Assert.False(entitlements.CreateRadio);
        }

        private static FeatureConfiguration FeatureConfigurationFrom(string json)
        {
            // The service's features object, read as the user view reads its features slot.
            var view = new Nokia.Music.Private.Views.UserHomeView();
            view.FromJToken(JObject.Parse(@"{ ""slots"": [ { ""slot"": ""activefeatures"", ""content"": " + json + " } ] }"));
            return view.ActiveFeatures;
        }
    }
}
