using Nokia.Music.Private.Types.Config;
namespace Nokia.Media.MusicClient.Models.Account
{
    using System;
    using Nokia.Utilities;

    /// <summary>
    /// Each limit is Upgradeable so that it can move between Free and Premium values without
    /// callers holding on to a stale number.
    /// </summary>
    public interface IUserEntitlements
    {
        /// <summary>
        /// The limit on the number of skips per hour, value may update concurrently
        /// depending on download subscription or two month trial state
        /// </summary>
        Upgradeable<SkipSettings> SkipLimit { get; }

        /// <summary>
        /// The limit on the number of permenant (offline) downloads allowed during a calendar month, value may update concurrently
        /// depending on download subscription or two month trial state
        /// </summary>
        Upgradeable<Int32> OfflineLimit { get; }

        /// <summary>
        /// Show lyrics for users that support it
        /// </summary>
        Upgradeable<bool> ShowLyrics { get; }

        /// <summary>
        /// Provide high quality audio (aac+) on supported devices
        /// </summary>
        Upgradeable<bool> HighQualityAudio { get; }

        /// <summary>
        /// Flags that the instance has completed configuration and therefore determining the present entitlement state
        /// </summary>
        bool HasCompletedInitialisation { get; }

        /// <summary>
        /// Begins configuration determining the present entitlements
        /// </summary>
        void BeginInitialisation();

        /// <summary>
        /// Notifies the instance configuration is complete
        /// </summary>
        void CompleteInitialisation();

        /// <summary>
        /// False once Premium features have been obtained.
        /// </summary>
        bool CanUpgrade { get; }

        /// <summary>
        /// Upgrade the user from a free user to Premium user
        /// after a successful purchase.
        /// </summary>
        /// <param name="features">The features and their limits that the
        /// user has been upgraded to.</param>
        void Upgrade(FeatureConfiguration features);

        /// <summary>
        /// This event notifies the when the user's entitlements may have changed, for example
        /// due a transition in device configuration
        /// </summary>
        event VoidDelegate EntitlementsUpdated;

        /// <summary>
        /// The implementation and caller may agree to revert back from Premium to Free features should the subscription or
        /// limited Two Month trial be revoked or have expired.
        /// </summary>
        void Downgrade();

        /// <summary>
        /// If we registered our Device Id against a NMU account, we need to resync
        /// the Device Id on each SSO. In the sync we're told what skip settings we need to use
        /// if any.
        /// </summary>
        void PurgeCachedPremiumSkipSettings();
    }
}
