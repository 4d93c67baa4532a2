/*
 * Holds one consent snapshot: which source produced it, the primary and secondary statuses and
 * when it last changed. The constructor and SetToDefaults assign the same four values, and
 * IsDefault checks for exactly those, so a freshly built or reset state reports IsDefault as true.
 * The four properties take part in data-contract serialization, while IsDefault is excluded.
 */
using Nokia.Analytics.Internal.Constants;
using Nokia.Analytics.Internal.Enums;
using Nokia.Analytics.Internal.Privacy.Consent.Source;
using Nokia.Analytics.Internal.Utilities;
using System;
using System.Runtime.Serialization;

namespace Nokia.Analytics.Internal.Privacy.Consent.Framework
{
    [DataContract]
    internal class ConsentState
    {
        private ConsentSourceType type;

        public ConsentState()
        {
            this.SetToDefaults();
        }

        public void SetToDefaults()
        {
            this.Type = ConsentSourceType.Application;
            this.ModifiedTime = PrivacyConstants.REGISTRY_MISSING_DEFAULT_TIMESTAMP;
            this.PrimaryConsentStatus = PrimaryConsentStatus.NotYetSet;
            this.SecondaryConsentStatus = AnalyticsConsentStatus.NotYetSet;
        }

        public ConsentState Clone()
        {
            // MemberwiseClone copies the fields; all of them are enums or a DateTime, so the copy
            // does not change when the parser later mutates the original in place.
            return (ConsentState)this.MemberwiseClone();
        }

        [IgnoreDataMember]
        public bool IsDefault
        {
            get
            {
                // Must match SetToDefaults field for field, or fresh states stop being detected,
                // and ConsentUtilities.CompareConsents relies on this to report AppFirstTimeUse.
                bool isDefault = this.Type == ConsentSourceType.Application && 
                      this.ModifiedTime == PrivacyConstants.REGISTRY_MISSING_DEFAULT_TIMESTAMP &&
                      this.PrimaryConsentStatus == PrimaryConsentStatus.NotYetSet && 
                      this.SecondaryConsentStatus == AnalyticsConsentStatus.NotYetSet;

                return isDefault;
            }
        }

        [DataMember]
        public ConsentSourceType Type
        {
            get { return this.type; }
            set
            {
                this.type = value;
            }
        }

        [DataMember]
        public PrimaryConsentStatus PrimaryConsentStatus { get; set; }

        [DataMember]
        public AnalyticsConsentStatus SecondaryConsentStatus { get; set; }

        [DataMember]
        public DateTime ModifiedTime { get; set; }
    }
}
