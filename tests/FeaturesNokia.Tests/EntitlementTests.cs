using System;
using System.Collections.Generic;
using Nokia.Music.Features.Account.Entitlements;
using Nokia.Music.Private.Types.Config;
using Xunit;

namespace FeaturesNokia.Tests
{
    public sealed class EntitlementTests
    {
        [Fact]
        public void OfflineLimitFollowsTheUpgradeAndTheDowngrade()
        {
            var entitlements = new UserEntitlements();
            var updates = new List<bool>();
            entitlements.EntitlementsUpdated += updates.Add;
            entitlements.SetStandardEntitlement(new FeatureConfiguration { OfflineStationLimit = 1 });
            entitlements.SetUpgradedEntitlement(new FeatureConfiguration { OfflineStationLimit = 10, IsHighQualityAudioEnabled = true });

            Assert.Equal(1, entitlements.OfflineLimit);
            Assert.False(entitlements.HighQualityAudio);

            entitlements.Upgrade();
            Assert.Equal(10, entitlements.OfflineLimit);
            Assert.True(entitlements.HighQualityAudio);

            entitlements.Downgrade();
            Assert.Equal(1, entitlements.OfflineLimit);
            Assert.Equal(new[] { false, true, false }, updates);
        }

        [Fact]
        public void UpgradeWithoutAnUpgradedSetIsRefused()
        {
            var entitlements = new UserEntitlements();

            Assert.Throws<InvalidOperationException>(() => entitlements.Upgrade());
            Assert.False(entitlements.IsUpgraded);
            Assert.Equal(0, entitlements.OfflineLimit);
        }
    }
}
