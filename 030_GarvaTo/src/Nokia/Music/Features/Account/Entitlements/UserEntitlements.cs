/*
 * Stores a standard feature configuration and an optional upgraded one, and answers every feature
 * property from whichever is active, depending on IsUpgraded. The setters replace configurations,
 * and Upgrade and Downgrade switch between them. Changes that alter what the properties return
 * raise EntitlementsUpdated with the new upgrade state. A separate credit estimate is kept and
 * announced through its own event only when its two-decimal rounded value changes. Upgrade needs a
 * non-null upgraded configuration set first.
 */
namespace Nokia.Music.Features.Account.Entitlements
{
    using System;
    using Nokia.Music.Private.Types.Config;

    public sealed class UserEntitlements : ISetUserEntitlements
    {
        private FeatureConfiguration _standardFeatures;
        private FeatureConfiguration _upgradedFeatures;

        public UserEntitlements()
        {
            // Starts from an all-disabled configuration so Current has a value before any real
            // configuration arrives; the upgraded configuration stays null, so CanUpgrade is
            // false.
            this._standardFeatures = GenerateDefaultConfiguration();
        }

        private FeatureConfiguration Current
        {
            get
            {
                // Upgrade refuses to run while _upgradedFeatures is null, and
                // SetUpgradedEntitlement clears IsUpgraded when given null, so this branch does
                // not hand back a null configuration.
                if (!this.IsUpgraded)
                {
                    return this._standardFeatures;
                }

                return this._upgradedFeatures;
            }
        }

        public decimal CreditEstimate
        {
            get;
            private set;
        }

        public event Action<bool> EntitlementsUpdated;

        public event Action<decimal> CreditEstimateUpdated;

        public bool IsUpgraded
        {
            get;
            private set;
        }

        public bool AlacarteRadio
        {
            get { return this.Current.IsALaCarteStoreEnabled; }
        }

        public bool CreateRadio
        {
            get { return this.Current.IsCreateRadioEnabled; }
        }

        public bool Gigfinder
        {
            get { return this.Current.IsGigFinderEnabled; }
        }

        public bool GarvaTo
        {
            get { return this.Current.IsGarvaToEnabled; }
        }

        public int OfflineLimit
        {
            get { return this.Current.OfflineStationLimit; }
        }

        public bool ShowLyrics
        {
            get { return this.Current.IsLyricsEnabled; }
        }

        public bool HighQualityAudio
        {
            get { return this.Current.IsHighQualityAudioEnabled; }
        }

        public SkipSettings SkipLimit
        {
            get { return this.Current.SkipSettings; }
        }

        public void SetCreditEstimate(decimal credit)
        {
            // Zero is allowed; a negative value throws before any state changes.
            if (credit < 0)
            {
                throw new ArgumentOutOfRangeException("credit", "Credit value must be zero or positive");
            }

            // If the number being set when rounded is actually the same as the existing number
            // no need to update
            if (Math.Round(this.CreditEstimate, 2) == Math.Round(credit, 2))
            {
                return;
            }

            // For example, with 1.234 stored, setting 1.231 rounds to 1.23 on both sides and
            // returns early, keeping 1.234; setting 1.24 stores it and raises the event.
            this.CreditEstimate = credit;
            this.RaiseCreditEstimateUpdated();
        }

        public void SetStandardEntitlement(FeatureConfiguration features)
        {
            if (features == null)
            {
                throw new ArgumentNullException("features");
            }

            if (this._standardFeatures == features)
            {
                return;
            }

            this._standardFeatures = features;
            // While upgraded, the standard configuration is not what the properties return, so it
            // is swapped without an event; Downgrade raises one when it becomes active.
            if (!this.IsUpgraded)
            {
                this.RaiseEntitlementsUpdated();
            }
        }

        public void SetUpgradedEntitlement(FeatureConfiguration features)
        {
            // Unlike the standard setter, null is accepted here and clears the upgraded
            // configuration.
            if (this._upgradedFeatures == features)
            {
                return;
            }

            this._upgradedFeatures = features;
            if (this.IsUpgraded)
            {
                // Passing null while upgraded forces a downgrade so Current falls back to the
                // standard configuration, and the event then reports false.
                if (!this.CanUpgrade)
                {
                    this.IsUpgraded = false;
                }

                this.RaiseEntitlementsUpdated();
            }
        }

        public void Downgrade()
        {
            if (!this.IsUpgraded)
            {
                return;
            }

            this.IsUpgraded = false;
            this.RaiseEntitlementsUpdated();
        }

        public void Upgrade()
        {
            if (this.IsUpgraded)
            {
                return;
            }

            if (!this.CanUpgrade)
            {
                // Callers should check CanUpgrade first; an already upgraded user returns earlier
                // without this check.
                throw new InvalidOperationException("SetUpgradedEntitlement has not been called with a non-null value");
            }

            this.IsUpgraded = true;
            this.RaiseEntitlementsUpdated();
        }

        public bool CanUpgrade
        {
            get { return this._upgradedFeatures != null; }
        }

        private static FeatureConfiguration GenerateDefaultConfiguration()
        {
            // Every feature is off, with no offline stations and zero skips over a zero-length
            // period.
            return new FeatureConfiguration
            {
                IsCreateRadioEnabled = false,
                IsGigFinderEnabled = false,
                IsALaCarteStoreEnabled = false,
                IsGarvaToEnabled = false,
                OfflineStationLimit = 0,
                IsLyricsEnabled = false,
                IsHighQualityAudioEnabled = false,
                SkipSettings = new SkipSettings
                {
                    MaxAllowed = 0,
                    SkipPeriod = TimeSpan.FromHours(0)
                }
            };
        }

        private void RaiseEntitlementsUpdated()
        {
            if (this.EntitlementsUpdated != null)
            {
                // Handlers receive only the upgrade state after the change and must read the
                // properties for details.
                this.EntitlementsUpdated(this.IsUpgraded);
            }
        }

        private void RaiseCreditEstimateUpdated()
        {
            if (this.CreditEstimateUpdated != null)
            {
                this.CreditEstimateUpdated(this.CreditEstimate);
            }
        }
    }
}
