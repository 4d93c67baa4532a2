using System;
using System.Collections.Generic;

namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// The mobile country code (ITU-T E.212) of a country given by its two-letter ISO code, used to
    /// ask for the provisioning data of the user's country when the SIM gives none. Unknown
    /// countries give an empty code.
    /// </summary>
    internal class MobileCountryCodeConvertor
    {
        private static readonly Dictionary<string, string> MccByCountry = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "AR", "722" }, { "AT", "232" }, { "AU", "505" }, { "BE", "206" }, { "BR", "724" }, { "CA", "302" },
            { "CH", "228" }, { "CL", "730" }, { "CN", "460" }, { "CO", "732" }, { "CZ", "230" }, { "DE", "262" },
            { "DK", "238" }, { "EE", "248" }, { "EG", "602" }, { "ES", "214" }, { "FI", "244" }, { "FR", "208" },
            { "GB", "234" }, { "GR", "202" }, { "HK", "454" }, { "HU", "216" }, { "ID", "510" }, { "IE", "272" },
            { "IL", "425" }, { "IN", "404" }, { "IT", "222" }, { "JP", "440" }, { "KR", "450" }, { "LT", "246" },
            { "LV", "247" }, { "MX", "334" }, { "MY", "502" }, { "NG", "621" }, { "NL", "204" }, { "NO", "242" },
            { "NZ", "530" }, { "PE", "716" }, { "PH", "515" }, { "PK", "410" }, { "PL", "260" }, { "PT", "268" },
            { "RO", "226" }, { "RU", "250" }, { "SA", "420" }, { "SE", "240" }, { "SG", "525" }, { "SK", "231" },
            { "TH", "520" }, { "TR", "286" }, { "TW", "466" }, { "UA", "255" }, { "US", "310" }, { "VN", "452" },
            { "ZA", "655" }
        };

        internal string GetMCCFromCountryCode(string countryCode)
        {
            string mcc;
            return !string.IsNullOrEmpty(countryCode) && MccByCountry.TryGetValue(countryCode, out mcc) ? mcc : string.Empty;
        }
    }
}
