using Nokia.Analytics.Internal.Enums;
using Nokia.Analytics.Internal.Privacy.Consent.Source;
using System;
namespace Nokia.Analytics.Internal.Constants
{
    /// <summary>
    /// Consent defaults grouped by situation. DEFAULT is for nothing stored. REGISTRY_MISSING is
    /// for no stored entry: Application source and NotYetSet. REGISTRY_CORRUPTED is for an
    /// unreadable entry: Device source and NotAccepted. The REGISTRY_VALUE constants are the stored
    /// primary strings "" and "1", and the secondary integers 0 to 3.
    /// </summary>
    static class PrivacyConstants
    {
        #region DEFAULT_CONSENT

        /// <summary>
        /// Primary consent source - ConsentSourceType.
        /// </summary>
        public const ConsentSourceType DEFAULT_CONSENT_SOURCE = ConsentSourceType.Application;

        /// <summary>
        /// FTU consent - AnalyticsConsentStatus. The user did not make a selection. They could have [not been asked / been skipped].
        /// </summary>
        public const AnalyticsConsentStatus DEFAULT_SECONDARY_CONSENT_FOR_FTU = AnalyticsConsentStatus.NotYetSet;

        /// <summary>
        /// Application consent starts opted in, whereas the FTU secondary consent starts as
        /// NotYetSet.
        /// </summary>
        public const AnalyticsConsentStatus DEFAULT_APP_CONSENT = AnalyticsConsentStatus.OptedIn;

        #endregion // DEFAULT_CONSENT

        #region REGISTRY_MISSING

        /// <summary>
        /// Primary consent source. We are defaulting to Application at the moment.
        /// </summary>
        public const ConsentSourceType REGISTRY_MISSING_DEFAULT_CONSENT_SOURCE_TYPE = ConsentSourceType.Application; 


        /// <summary>
        /// If the user didn't explicitely accept or not accept the consent change this primary consent status to default value
        /// </summary>
        public const PrimaryConsentStatus REGISTRY_MISSING_DEFAULT_PRIMARY_CONSENT_STATUS = PrimaryConsentStatus.NotYetSet;


        /// <summary>
        /// Applies to FTU.
        /// </summary>
        public const AnalyticsConsentStatus REGISTRY_MISSING_DEFAULT_SECONDARY_CONSENT_STATUS = AnalyticsConsentStatus.NotYetSet; 

        /// <summary>
        /// We need to set this timestamp to minimum value, so if later we retrieve a stronger source (entry in REGISTRY) we will populate the value
        /// </summary>
        public static DateTime REGISTRY_MISSING_DEFAULT_TIMESTAMP = DateTime.MinValue;

        #endregion // REGISTRY_MISSING


        #region REGISTRY_CORRUPTED

        /// <summary>
        /// Primary consent source.
        /// </summary>
        public const ConsentSourceType REGISTRY_CORRUPTED_DEFAULT_CONSENT_SOURCE_TYPE = ConsentSourceType.Device;


        /// <summary>
        /// We need to revert back to not accepted for something that really happened.
        /// </summary>
        public const PrimaryConsentStatus REGISTRY_CORRUPTED_DEFAULT_PRIMARY_CONSENT_STATUS = PrimaryConsentStatus.NotAccepted;


        /// <summary>
        /// Applies to FTU.
        /// </summary>
        public const AnalyticsConsentStatus REGISTRY_CORRUPTED_DEFAULT_SECONDARY_CONSENT_STATUS = AnalyticsConsentStatus.NotYetSet; 

        /// <summary>
        /// Static rather than const because a DateTime cannot be a C# constant. MinValue makes any
        /// real timestamp found later compare as newer.
        /// </summary>
        public static DateTime REGISTRY_CORRUPTED_DEFAULT_TIMESTAMP = DateTime.MinValue;

        #endregion // REGISTRY_CORRUPTED

        #region REGISTRY_VALUE_TO_ENUM

        /// <summary>
        /// ""/CONSENT_KEY
        /// </summary>
        public const String REGISTRY_VALUE_PRIMARY_CONSENT_NOT_YET_SET = "";

        /// <summary>
        /// "1"/CONSENT_KEY
        /// </summary>
        public const String REGISTRY_VALUE_PRIMARY_CONSENT_NOT_ACCEPTED = "1";


        /// <summary>
        /// "0"/OPT_IN_KEY - The user will never be asked.
        /// </summary>
        public const int REGISTRY_VALUE_SECONDARY_CONSENT_USER_WILL_NEVER_BE_ASKED = 0;

        /// <summary>
        /// "1"/OPT_IN_KEY - The user not yet been asked or skipped.
        /// </summary>
        public const int REGISTRY_VALUE_SECONDARY_CONSENT_NOT_YET_SET = 1;

        /// <summary>
        /// "2"/OPT_IN_KEY - The user made a selection of opted out.
        /// </summary>
        public const int REGISTRY_VALUE_SECONDARY_CONSENT_OPTED_OUT = 2;

        /// <summary>
        /// "3"/OPT_IN_KEY - The was user made asked and made a selected of collect analytics
        /// </summary>
        public const int REGISTRY_VALUE_SECONDARY_CONSENT_OPTED_IN = 3;

        #endregion // REGISTRY_VALUE_TO_ENUM
    }
}
