/*
 * Reads the device-wide consent from two platform registry values and turns them into a
 * ConsentState. ReadCentralConsent fetches the raw primary and secondary strings, trims them and
 * hands both to CentralConsentParser.Extract, which fills the state in place. If anything throws,
 * the state is reset to its defaults rather than left half-filled.
 */
using Nokia.Analytics.Internal.Constants;
using Nokia.Analytics.Internal.Enums;
using Nokia.Analytics.Internal.Platform;
using Nokia.Analytics.Internal.Privacy.Consent.Framework;
using Nokia.Analytics.Internal.Privacy.Consent.Source;
using Nokia.Analytics.Internal.Utilities;
using System;

namespace Nokia.Analytics.Internal.Privacy.Consent.Device.Internal
{
    /// <summary>
    /// Contains logic for reading the Nokia based Central Consent.
    /// </summary>
    internal class CentralConsentUtils
    {
        public CentralConsentUtils()
        {
        }

        public static ConsentState ReadCentralConsent()
        {
            // Starts from the values set by the ConsentState constructor, so the parser only
            // overwrites what it can read.
            ConsentState consent = new ConsentState();
            try
            {
                string rawPrimary = ReadRawPrimaryConsent();
                string rawSecondary = ReadRawSecondaryConsent();

                CentralConsentParser.Extract(consent, rawPrimary, rawSecondary);
            }
            catch (Exception)
            {
                // Any exception from reading or parsing yields a default state, whose Application
                // type makes ConsentSourceFactory choose the application source.
                consent.SetToDefaults();
            }

            return consent;
        }

        private static string ReadRawPrimaryConsent()
        {
            string rawPrimaryConsent = string.Empty;
            PlatformRegistry.TryGetValue("Software\\OEM\\Nokia\\FUE", "TouPpAccepted", out rawPrimaryConsent);
            if (!string.IsNullOrEmpty(rawPrimaryConsent))
            {
                // Trimming matters because the parser compares the primary value with "1" exactly
                // and matches the secondary value against an anchored pattern, so surrounding
                // whitespace would otherwise count as corrupted.
                rawPrimaryConsent = rawPrimaryConsent.Trim();
            }

            return rawPrimaryConsent;
        }

        private static string ReadRawSecondaryConsent()
        {
            string rawSecondaryConsent = string.Empty;
            PlatformRegistry.TryGetValue("Software\\OEM\\Nokia\\Analytics", "ConsentStatus", out rawSecondaryConsent);
            if (!string.IsNullOrEmpty(rawSecondaryConsent))
            {
                rawSecondaryConsent = rawSecondaryConsent.Trim();
            }
            return rawSecondaryConsent;
        }
    }
}
