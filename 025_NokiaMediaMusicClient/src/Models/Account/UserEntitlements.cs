/*
 * Tracks whether lyrics, high-quality audio, the skip limit and the offline station limit are
 * enabled, pairing each store default value with a premium value in an Upgradeable. Upgrade and
 * Downgrade switch all four pairs at once, and they cache or remove the premium skip settings in
 * application settings; a store change rebuilds the pairs. Initialisation has two steps:
 * BeginInitialisation builds the values, then CompleteInitialisation may restore cached premium
 * skips and enables writing the skip limit into the current territory's skip record. Upgrade,
 * Downgrade, both initialisation steps and store changes raise EntitlementsUpdated once their work
 * is done.
 */
namespace Nokia.Media.MusicClient.Models.Account
{
    using System;
    using System.Windows;
    using Nokia.Media.AudioAgent.Core.Data.Interfaces;
    using Nokia.Media.AudioAgent.Core.Data.Types;
    using Nokia.Media.MusicClient.Models.Environment;
    using Nokia.Music.Private.Types.Config;
    using Nokia.Utilities;
    using Nokia.Utilities.Culture;
    using Nokia.Utilities.Logging;
    using Nokia.Utilities.Phone.Application;

    public class UserEntitlements : IUserEntitlements
    {
        public const string PremiumSkipSettingsKey = "PremiumSkipSettings";
        public const string LastSignedInAsPremiumUserKey = "LastSignedInAsPremiumUser";

        /// <summary>
        /// Static, so the fetch-then-insert-or-update of the territory skip record is serialised
        /// across every instance of this class.
        /// </summary>
        private static readonly object SkipLimitUpdatePadlock = new object();
        private readonly IApplicationCulture applicationCulture;
        private readonly IRadioDataRepository dataRepository;
        private readonly IStoreSettings storeSettings;
        private readonly IApplicationSettings applicationSettings;

        /// <summary>
        /// Remembers the premium state so that each rebuild of the four Upgradeable objects, such
        /// as after a store change, calls Upgrade on the new objects.
        /// </summary>
        private bool upgraded;
        /// <summary>
        /// Premium feature set given to Upgrade; while it is null, the premium side is taken from
        /// the store's offerings instead.
        /// </summary>
        private FeatureConfiguration userFeatures = null;

        public UserEntitlements(IApplicationCulture applicationCulture, IRadioDataRepository dataRepository, IStoreSettings storeSettings, IApplicationSettings applicationSettings)
        {
            this.applicationCulture = applicationCulture;
            this.dataRepository = dataRepository;
            this.storeSettings = storeSettings;
            this.applicationSettings = applicationSettings;
            // Any store change rebuilds all entitlements, syncs the territory skip record and
            // notifies listeners.
            this.storeSettings.StoreChanged += this.StoreSettingsStoreChanged;
        }
        
        public event VoidDelegate EntitlementsUpdated;

        /// <summary>
        /// These four properties stay null until a refresh assigns them, so CanUpgrade and the
        /// territory skip update must not run before BeginInitialisation or Upgrade.
        /// </summary>
        public Upgradeable<int> OfflineLimit { get; private set; }

        public Upgradeable<bool> ShowLyrics { get; private set; }

        public Upgradeable<bool> HighQualityAudio { get; private set; }

        public Upgradeable<SkipSettings> SkipLimit { get; private set; }

        public bool HasCompletedInitialisation { get; private set; }

        public bool RefreshSkipsFromCache { get; private set; }

        /// <summary>
        /// True if any of the four features has a premium value greater than its default that has
        /// not been applied yet.
        /// </summary>
        public bool CanUpgrade
        {
            get
            {
                return this.HighQualityAudio.CanUpgrade || this.OfflineLimit.CanUpgrade || this.ShowLyrics.CanUpgrade || this.SkipLimit.CanUpgrade;
            }
        }

        public void StoreSettingsStoreChanged(object sender, EventArgs e)
        {
            this.RefreshEntitlements();
        }

        /// <summary>
        /// The flag is set before the rebuild so that the new objects come out upgraded, and the
        /// territory record is synced from the upgraded skip limit before listeners are told.
        /// </summary>
        public void Upgrade(FeatureConfiguration features)
        {
            Logger.Info(this, "Upgrading entitlements with featureset");
            this.upgraded = true;
            this.userFeatures = features;
            this.RefreshEntitlementValues(features);
            // The cached skip settings and the premium marker let CompleteInitialisation restore
            // the premium skip limit from application settings.
            this.applicationSettings.Set(PremiumSkipSettingsKey, features.SkipSettings);
            this.applicationSettings.Set(LastSignedInAsPremiumUserKey, true);
            this.UpdateTerritorySkipLimitsIfValid();

            var updatedHandler = this.EntitlementsUpdated;
            if (updatedHandler != null)
            {
                updatedHandler();
            }
        }

        private void UpgradeProperties()
        {
            this.ShowLyrics.Upgrade();
            this.HighQualityAudio.Upgrade();
            this.SkipLimit.Upgrade();
            this.OfflineLimit.Upgrade();
        }

        /// <summary>
        /// Clearing userFeatures makes the rebuild fall back to the store's premium offering, so
        /// Max still shows what an upgrade would give while Current returns the defaults.
        /// </summary>
        public void Downgrade()
        {
            Logger.Info(this, "Downgrading entitlements");
            this.upgraded = false;
            this.userFeatures = null;
            this.applicationSettings.Remove(PremiumSkipSettingsKey);
            this.applicationSettings.Remove(LastSignedInAsPremiumUserKey);
            this.RefreshEntitlementValues();
            this.UpdateTerritorySkipLimitsIfValid();

            var updatedHandler = this.EntitlementsUpdated;
            if (updatedHandler != null)
            {
                updatedHandler();
            }
        }

        /// <summary>
        /// Removes the same two keys as Downgrade but leaves the current values alone and raises no
        /// event.
        /// </summary>
        public void PurgeCachedPremiumSkipSettings()
        {
            Logger.Info(this, "PurgeCachedPremiumSkipSettings");
            this.applicationSettings.Remove(PremiumSkipSettingsKey);
            this.applicationSettings.Remove(LastSignedInAsPremiumUserKey);
        }

        /// <summary>
        /// Builds the values without touching the territory record, because
        /// HasCompletedInitialisation is still false at this point.
        /// </summary>
        public void BeginInitialisation()
        {
            this.RefreshEntitlementValues();

            var updatedHandler = this.EntitlementsUpdated;
            if (updatedHandler != null)
            {                
                updatedHandler();
            }
        }

        public void CompleteInitialisation()
        {
            this.HasCompletedInitialisation = true;

            this.SetRestorePremiumSkipSettingFromCache();

            // Restores the cache only when the premium marker was found and skip settings are
            // cached; clearing the flag means the cache is applied only once. The store default
            // becomes Default and the cached value becomes Max, and the result is upgraded at once
            // so that Current returns the cached skips, while the other three features stay as
            // they were.
            if (this.RefreshSkipsFromCache && this.applicationSettings.Contains(PremiumSkipSettingsKey))
            {
                this.RefreshSkipsFromCache = false;

                var cachedSkipSettings = this.applicationSettings.Get<SkipSettings>(PremiumSkipSettingsKey);
                this.SkipLimit = new Upgradeable<SkipSettings>(this.storeSettings.FeatureConfiguration.SkipSettings, cachedSkipSettings);
                this.SkipLimit.Upgrade();
            }

            this.UpdateTerritorySkipLimitsIfValid();

            var updatedHandler = this.EntitlementsUpdated;
            if (updatedHandler != null)
            {
                updatedHandler();
            }
        }

        /// <summary>
        /// Only ever sets the flag; a missing marker leaves it unchanged.
        /// </summary>
        private void SetRestorePremiumSkipSettingFromCache()
        {
            if (this.applicationSettings.Contains(LastSignedInAsPremiumUserKey))
            {
                this.RefreshSkipsFromCache = true;
            }
        }

        private void RefreshEntitlements()
        {
            this.RefreshEntitlementValues();
            this.UpdateTerritorySkipLimitsIfValid();

            var handler = this.EntitlementsUpdated;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// The premium side comes from, in order: the features passed to Upgrade, the
        /// UnlimitedMusic premium offering, or the store's default configuration. The last case
        /// makes every pair equal, so CanUpgrade is false.
        /// </summary>
        private void RefreshEntitlementValues()
        {
            var features = this.userFeatures;
            if (features == null)
            {
                var premiumOffering = this.storeSettings.ClientOfferings.GetPremiumOfferingOfType(Music.Private.Types.Account.SubscriptionType.UnlimitedMusic, false);
                features = (premiumOffering != null) ? premiumOffering.Features : this.storeSettings.FeatureConfiguration;
            }

            this.RefreshEntitlementValues(this.storeSettings.FeatureConfiguration, features);
        }

        private void RefreshEntitlementValues(FeatureConfiguration premiumFeatures)
        {
            this.RefreshEntitlementValues(this.storeSettings.FeatureConfiguration, premiumFeatures);
        }

        /// <summary>
        /// Replaces the four objects rather than changing them, so any reference held elsewhere
        /// keeps the old values. The upgraded flag is then applied to the new ones.
        /// </summary>
        private void RefreshEntitlementValues(FeatureConfiguration defaultFeatures, FeatureConfiguration premiumFeatures)
        {
            this.ShowLyrics = new Upgradeable<bool>(defaultFeatures.IsLyricsEnabled, premiumFeatures.IsLyricsEnabled);
            this.HighQualityAudio = new Upgradeable<bool>(defaultFeatures.IsHighQualityAudioEnabled, premiumFeatures.IsHighQualityAudioEnabled);
            this.SkipLimit = new Upgradeable<SkipSettings>(defaultFeatures.SkipSettings, premiumFeatures.SkipSettings);
            this.OfflineLimit = new Upgradeable<int>(defaultFeatures.OfflineStationLimit, premiumFeatures.OfflineStationLimit);

            if (this.upgraded)
            {
                this.UpgradeProperties();
            }
        }
        
        /// <summary>
        /// Does nothing before CompleteInitialisation; after that, it makes the current territory's
        /// skip record match the current skip limit and period.
        /// </summary>
        private void UpdateTerritorySkipLimitsIfValid()
        {
            if (!this.HasCompletedInitialisation)
            {
                return;
            }

            var skipSettings = this.SkipLimit.Current;

            IRadioSkipData territorySkipData;

            lock (SkipLimitUpdatePadlock)
            {
                territorySkipData = dataRepository.FetchRadioSkipData(applicationCulture.Territory);

                if (territorySkipData == null)
                {
                    // A new record starts with zero skips used and the current limit and period.
                    territorySkipData = new RadioSkipData
                    {
                        Territory = applicationCulture.Territory,
                        SkipCount = default(int),
                        MaxAllowedSkips = skipSettings.MaxAllowed,
                        SkipPeriodTicks = skipSettings.SkipPeriod.Ticks,
                    };

                    dataRepository.Insert(territorySkipData);
                }
                else if (territorySkipData.MaxAllowedSkips != skipSettings.MaxAllowed || territorySkipData.SkipPeriodTicks != skipSettings.SkipPeriod.Ticks)
                {
                    territorySkipData.MaxAllowedSkips = skipSettings.MaxAllowed;
                    territorySkipData.SkipPeriodTicks = skipSettings.SkipPeriod.Ticks;

                    dataRepository.Update(territorySkipData);
                }
            }
        }
    }
}
