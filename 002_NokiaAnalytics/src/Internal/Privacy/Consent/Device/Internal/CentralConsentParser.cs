using Nokia.Analytics.Internal.Constants;
using Nokia.Analytics.Internal.Enums;
using Nokia.Analytics.Internal.Privacy.Consent.Framework;
using Nokia.Analytics.Internal.Privacy.Consent.Source;
using Nokia.Analytics.Internal.Utilities;
using System;
using System.Text.RegularExpressions;

namespace Nokia.Analytics.Internal.Privacy.Consent.Device.Internal
{
    /// <summary>
    /// Turns the raw central consent registry strings into a ConsentState, and on missing or
    /// unreadable input falls back to defaults instead of throwing.
    /// </summary>
    internal static class CentralConsentParser
    {
        /// <summary>
        /// The assumption is that the state given in will be changed.
        /// Therefore it is important to take a copy of the state beforehand if you want to compare what it was before
        /// </summary>
        /// <param name="state"></param>
        /// <param name="rawPrimary"></param>
        /// <param name="rawSecondary"></param>
        public static void Extract(ConsentState state, string rawPrimary, string rawSecondary)
        {
            // Extract Primary Consent
            ExtractPrimaryConsent(state, rawPrimary);

            // Extract Secondary Consent
            ExtractSecondaryConsent(state, rawSecondary);

            // Make sure state is valid
            if (state.PrimaryConsentStatus == PrimaryConsentStatus.NotAccepted || 
                state.PrimaryConsentStatus == PrimaryConsentStatus.NotYetSet)
            {
                // Without primary consent, the secondary consent means nothing, so it is reset to
                // NotYetSet even when the registry says opted in.
                state.SecondaryConsentStatus = AnalyticsConsentStatus.NotYetSet;
                state.ModifiedTime = PrivacyConstants.REGISTRY_MISSING_DEFAULT_TIMESTAMP;
            }
        }

        /// <summary>
        /// Reads the raw primary consent and applies it to the ConsentState. 
        /// If the data is corrupted, the Primary Data Consent status will be NotAccepted, meaning hard opt out.
        /// </summary>
        /// <param name="state"></param>
        /// <param name="rawValue"></param>
        public static void ExtractPrimaryConsent(ConsentState state, string rawValue)
        {
            // Read primary consent
            if (string.IsNullOrEmpty(rawValue))
            {
                // the value was missing from the central consent storage
                SetPrimaryDefaultValuesForMissingRegistryData(state);
                return;
            }

            // "1" is the only value that means opted out; any other number is read as an
            // acceptance timestamp.
            if (String.Compare(rawValue, "1") == 0)
            {
                // user has opted out of primary data reporting
                state.PrimaryConsentStatus = PrimaryConsentStatus.NotAccepted;
                return;
            }
            else
            {
                // attempt to parse as timestamp
                long timestamp = -1;
                bool valueIsNumeric = Int64.TryParse(rawValue, out timestamp);
                if (valueIsNumeric)
                {
                    // we assume that the user accepted the primary data report, since we have found a timestamp
                    try
                    {
                        // The parsed time is not kept; the call only checks that the number
                        // converts to a valid date, and if it does not, the value counts as
                        // corrupted.
                        DateTime parsedTimestamp = TimeUtils.GetTimeFromMillisecondsSince1970(timestamp);
                        state.PrimaryConsentStatus = PrimaryConsentStatus.Accepted;
                    }
                    catch (Exception)
                    {
                        SetPrimaryDefaultValuesForCorruptedRegistryData(state);
                    }
                }
                else
                {
                    SetPrimaryDefaultValuesForCorruptedRegistryData(state);
                }
            }
        }

        /// <summary>
        /// Parses the raw consent value and applies it to the new ConsentState
        /// </summary>
        /// <param name="rawValue"></param>
        /// <param name="state"></param>
        public static void ExtractSecondaryConsent(ConsentState state, string rawValue)
        {
            // Read consent from FUE registry keys
            if (string.IsNullOrEmpty(rawValue))
            {
                // the key was missing from the central consent storage
                SetSecondaryDefaultValuesForMissingRegistryData(state);
                return;
            }

            // The expected forms are "N" or "N|millis", with N from 0 to 3, for example
            // "3|1400000000000". The whole value must match exactly once, so text with extra
            // characters such as "3|12x2" counts as corrupted.
            MatchCollection consentMatches = Regex.Matches(rawValue, @"^(?<CONFIG>[0-3]{1})\|?(?<TIMESTAMP>(?:[0-9]*))?$");
            if (consentMatches == null || consentMatches.Count != 1)
            {
                SetSecondaryDefaultValuesForForCorruptedRegistryValueData(state);
                return;
            }

            string configGroup = string.Empty;
            string timestampGroup = string.Empty;
            int consentConfiguration = -1;
            long consentModifiedTimestamp = -1;
            bool configParsed = false;
            bool timestampParsed = false;

            Match consentMatch = consentMatches[0];
            // The regex always defines two named groups plus group 0, so this check only fails if
            // the pattern is changed.
            if (consentMatch.Groups.Count == 3)
            {
                configGroup = consentMatch.Groups[1].Value;
                timestampGroup = consentMatch.Groups[2].Value;
            }
            else
            {
                SetSecondaryDefaultValuesForForCorruptedRegistryValueData(state);
            }

            // hard not yet set
            if (!string.IsNullOrEmpty(configGroup) && string.IsNullOrEmpty(timestampGroup))
            {
                configParsed = Int32.TryParse(configGroup, out consentConfiguration);
            }
            // hard opt out
            // hard opt in
            else if (!string.IsNullOrEmpty(configGroup) && !string.IsNullOrEmpty(timestampGroup))
            {
                configParsed = Int32.TryParse(configGroup, out consentConfiguration);
                timestampParsed = Int64.TryParse(timestampGroup, out consentModifiedTimestamp);
            }

            if (configParsed == false)
            {
                SetSecondaryDefaultValuesForForCorruptedRegistryValueData(state);
            }
            else
            {
                switch (consentConfiguration)
                {
                    // Value 0 leaves Type unchanged, so on a fresh state the application algorithm
                    // is kept, while value 1 switches to the device algorithm.
                    case PrivacyConstants.REGISTRY_VALUE_SECONDARY_CONSENT_USER_WILL_NEVER_BE_ASKED: // hard not yet set             0
                        state.SecondaryConsentStatus = AnalyticsConsentStatus.NotYetSet;
                        state.ModifiedTime = PrivacyConstants.REGISTRY_MISSING_DEFAULT_TIMESTAMP;
                        break;
                    case PrivacyConstants.REGISTRY_VALUE_SECONDARY_CONSENT_NOT_YET_SET: // soft not yet set             1
                        state.Type = ConsentSourceType.Device;
                        state.SecondaryConsentStatus = AnalyticsConsentStatus.NotYetSet;
                        state.ModifiedTime = PrivacyConstants.REGISTRY_MISSING_DEFAULT_TIMESTAMP;
                        break;
                    case PrivacyConstants.REGISTRY_VALUE_SECONDARY_CONSENT_OPTED_OUT: // hard opt out                 2|{timestamp}
                        {
                            // Opt-in and opt-out both need a timestamp, because ModifiedTime is
                            // taken from it and is then used to order consent changes.
                            if (timestampParsed == false)
                            {
                                SetSecondaryDefaultValuesForForCorruptedRegistryValueData(state);
                            }
                            else
                            {
                                state.Type = ConsentSourceType.Device;
                                state.SecondaryConsentStatus = AnalyticsConsentStatus.OptedOut;
                                try
                                {
                                    state.ModifiedTime = TimeUtils.GetTimeFromMillisecondsSince1970(consentModifiedTimestamp);
                                }
                                catch (Exception)
                                {
                                    // If the date converts badly, the status already set here is
                                    // overwritten with NotYetSet, so a bad timestamp never leaves
                                    // an opt-out standing.
                                    SetSecondaryDefaultValuesForForCorruptedRegistryValueData(state);
                                }
                            }

                            break;
                        }
                    case PrivacyConstants.REGISTRY_VALUE_SECONDARY_CONSENT_OPTED_IN: // hard opt in                  3|{timestamp}
                        {
                            if (timestampParsed == false)
                            {
                                SetSecondaryDefaultValuesForForCorruptedRegistryValueData(state);
                            }
                            else
                            {
                                state.Type = ConsentSourceType.Device;
                                state.SecondaryConsentStatus = AnalyticsConsentStatus.OptedIn;
                                try
                                {
                                    state.ModifiedTime = TimeUtils.GetTimeFromMillisecondsSince1970(consentModifiedTimestamp);
                                }
                                catch (Exception)
                                {
                                    SetSecondaryDefaultValuesForForCorruptedRegistryValueData(state);
                                }
                            }

                            break;
                        }
                    default: // unknown configuration value
                        SetSecondaryDefaultValuesForForCorruptedRegistryValueData(state);
                        break;
                }
            }
        }

        private static void SetPrimaryDefaultValuesForMissingRegistryData(ConsentState state)
        {
            state.PrimaryConsentStatus = PrimaryConsentStatus.NotYetSet;
        }

        private static void SetPrimaryDefaultValuesForCorruptedRegistryData(ConsentState state)
        {
            state.PrimaryConsentStatus = PrimaryConsentStatus.NotAccepted;
        }

        /// <summary>
        /// A missing secondary value selects the application algorithm, while a corrupted value
        /// selects the device algorithm with NotYetSet, which blocks logging.
        /// </summary>
        private static void SetSecondaryDefaultValuesForMissingRegistryData(ConsentState state)
        {
            state.Type = ConsentSourceType.Application;
            state.SecondaryConsentStatus = AnalyticsConsentStatus.NotYetSet;
            state.ModifiedTime = PrivacyConstants.REGISTRY_MISSING_DEFAULT_TIMESTAMP;
        }

        /// <summary>
        /// Uses the separate corrupted timestamp, so IsDefault stays false and a corrupted read is
        /// not taken for an untouched state.
        /// </summary>
        private static void SetSecondaryDefaultValuesForForCorruptedRegistryValueData(ConsentState state)
        {
            state.Type = ConsentSourceType.Device;
            state.SecondaryConsentStatus = AnalyticsConsentStatus.NotYetSet;
            state.ModifiedTime = PrivacyConstants.REGISTRY_CORRUPTED_DEFAULT_TIMESTAMP;
        }
    }
}
