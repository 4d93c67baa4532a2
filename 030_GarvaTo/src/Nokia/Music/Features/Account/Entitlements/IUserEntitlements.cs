/*
 * ISetUserEntitlements extends the read-only IUserEntitlements with setters for the credit
 * estimate and the standard and upgraded feature configurations, plus Downgrade and Upgrade
 * switches and a CanUpgrade check. Readers get the feature flags, skip settings, offline limit and
 * upgraded flag, and two events that carry the updated entitlements flag or the new credit value.
 */
namespace Nokia.Music.Features.Account.Entitlements
{
    using Nokia.Music.Private.Types.Config;
    using System;

    public interface ISetUserEntitlements : IUserEntitlements
    {
        void SetCreditEstimate(decimal credit);

        void SetStandardEntitlement(FeatureConfiguration features);

        void SetUpgradedEntitlement(FeatureConfiguration features);

        void Downgrade();

        void Upgrade();

        bool CanUpgrade { get; }
    }

    public interface IUserEntitlements
    {
        decimal CreditEstimate { get; }

        bool AlacarteRadio { get; }

        bool CreateRadio { get; }

        bool Gigfinder { get; }

        bool GarvaTo { get; }

        bool ShowLyrics { get; }

        SkipSettings SkipLimit { get; }

        bool HighQualityAudio { get; }

        int OfflineLimit { get; }

        bool IsUpgraded { get; }

        event Action<bool> EntitlementsUpdated;

        event Action<decimal> CreditEstimateUpdated;
    }
}
