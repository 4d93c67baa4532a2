/*
 * Holds two feature configurations, a standard one and an optional upgraded one, and exposes the
 * active one's flags and limits through the entitlement properties. IsUpgraded decides which
 * configuration Current returns. Upgrade only works after SetUpgradedEntitlement has supplied a
 * non-null configuration, so IsUpgraded is true only while an upgraded configuration exists.
 * Setters skip no-op changes and raise EntitlementsUpdated with the new IsUpgraded value only when
 * the active configuration changes. A separate credit estimate raises CreditEstimateUpdated when
 * its two-decimal value changes.
 */
using System;
using Nokia.Music.Private.Types.Config;

namespace GarvaTo.Features.Account.Entitlements
{
    public sealed class UserEntitlements : ISetUserEntitlements, IUserEntitlements
    {
        public UserEntitlements()
        {
            // Starts with every feature off and every limit zero, so the properties are readable
            // before any configuration is supplied; the upgraded configuration stays null until
            // set.
            _standardFeatures = GenerateDefaultConfiguration();
        }

        public event Action<bool> EntitlementsUpdated;

        public event Action<decimal> CreditEstimateUpdated;

        public bool IsUpgraded { get; private set; }

        /// <summary>
        /// Every public entitlement property reads through this, so switching IsUpgraded changes
        /// all of them at once.
        /// </summary>
        private FeatureConfiguration Current
        {
            get
            {
                return IsUpgraded ? _upgradedFeatures : _standardFeatures;
            }
        }

        public decimal CreditEstimate { get; private set; }

        #region IUserEntitlements Members

        public bool CreateRadio
        {
            get
            {
                return Current.IsCreateRadioEnabled;
            }
        }

        public bool GarvaTo
        {
            get
            {
                return Current.IsGarvaToEnabled;
            }
        }

        public int OfflineLimit
        {
            get
            {
                return Current.OfflineStationLimit;
            }
        }

        public bool HighQualityAudio
        {
            get
            {
                return Current.IsHighQualityAudioEnabled;
            }
        }

        public SkipSettings SkipLimit
        {
            get
            {
                return Current.SkipSettings;
            }
        }

        public TrackSaveSettings TrackSaveLimit
        {
            get
            {
                return Current.TrackSaveSettings;
            }
        }

        #endregion

        public void SetCreditEstimate(decimal credit)
        {
            if (credit < 0)
            {
                throw new ArgumentOutOfRangeException("credit", "Credit value must be zero or positive");
            }

            // Both values are rounded to two places before comparing: with 1.234 stored, setting
            // 1.231 gives 1.23 == 1.23, so nothing changes, the stored value stays 1.234 and no
            // event fires.
            if (Math.Round(CreditEstimate, 2) == Math.Round(credit, 2))
            {
                return;
            }
            CreditEstimate = credit;
            RaiseCreditEstimateUpdated();
        }

        public void SetStandardEntitlement(FeatureConfiguration features)
        {
            if (ReferenceEquals(features, null))
            {
                throw new ArgumentNullException("features");
            }

            // Comparison is by reference, so an equal but distinct instance still replaces the old
            // one.
            if (ReferenceEquals(_standardFeatures, features))
            {
                return;
            }
            _standardFeatures = features;
            // While upgraded, the standard configuration is not the one in use, so swapping it
            // changes no visible value and raises nothing.
            if (!IsUpgraded)
            {
                RaiseEntitlementsUpdated();
            }
        }

        public void SetUpgradedEntitlement(FeatureConfiguration features)
        {
            // Unlike the standard setter, null is accepted here; it removes the upgraded
            // configuration.
            if (ReferenceEquals(_upgradedFeatures, features))
            {
                return;
            }
            _upgradedFeatures = features;
            if (IsUpgraded)
            {
                // Keeps IsUpgraded true only while an upgraded configuration exists: setting null
                // while upgraded drops back to standard before the event fires, so listeners
                // receive false.
                if (!CanUpgrade)
                {
                    IsUpgraded = false;
                }
                RaiseEntitlementsUpdated();
            }
        }

        public void Downgrade()
        {
            if (!IsUpgraded)
            {
                return;
            }
            IsUpgraded = false;
            RaiseEntitlementsUpdated();
        }

        public void Upgrade()
        {
            if (IsUpgraded)
            {
                return;
            }

            // Upgrading with no upgraded configuration would make Current return null, so it
            // throws instead.
            if (!CanUpgrade)
            {
                throw new InvalidOperationException("SetUpgradedEntitlement has not been called with a non-null value");
            }

            IsUpgraded = true;
            RaiseEntitlementsUpdated();
        }

        public bool CanUpgrade
        {
            get
            {
                return !ReferenceEquals(_upgradedFeatures, null);
            }
        }

        private static FeatureConfiguration GenerateDefaultConfiguration()
        {
            return new FeatureConfiguration
            {
                IsCreateRadioEnabled = false,
                IsGarvaToEnabled = false,
                OfflineStationLimit = 0,
                IsHighQualityAudioEnabled = false,
                SkipSettings = new SkipSettings
                {
                    MaxAllowed = 0,
                    SkipPeriod = TimeSpan.FromHours(0)
                },
                TrackSaveSettings = new TrackSaveSettings
                {
                    UnlimitedTrackSaveAllowed = false,
                    MaxTracksAllowed = 0
                }
            };
        }

        private void RaiseEntitlementsUpdated()
        {
            if (EntitlementsUpdated != null)
            {
                // Listeners receive the new IsUpgraded value, not the configuration; they read the
                // properties for details.
                EntitlementsUpdated(IsUpgraded);
            }
        }

        private void RaiseCreditEstimateUpdated()
        {
            if (CreditEstimateUpdated != null)
            {
                CreditEstimateUpdated(CreditEstimate);
            }
        }

        private FeatureConfiguration _standardFeatures;
        private FeatureConfiguration _upgradedFeatures;
    }
}
