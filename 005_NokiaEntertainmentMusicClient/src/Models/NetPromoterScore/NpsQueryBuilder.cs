/*
 * Builds a URI query string for a feedback submission from rating, comment, contact and device
 * data. Callers set the public properties, then call ToQueryString. It clears a shared
 * StringBuilder and appends key=value pairs in a fixed order through Render and RenderHashed.
 * Blank values are left out entirely, other values are URI-escaped, and the user name is sent only
 * as a Base64 SHA-1 hash.
 */
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Music.Features.Platform;
using System;
using System.Collections.Generic;
using System.Text;
using Windows.ApplicationModel;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.Core;
using Windows.Storage.Streams;

namespace Nokia.Entertainment.Music.Client.Models.NetPromoterScore
{
    internal sealed class NpsQueryBuilder
    {
        public NpsQueryBuilder(ICulture culture)
        {
            if (culture == null) throw new ArgumentNullException("culture");
            _culture = culture;
        }

        public uint Rating { get; set; }
        public string Comments { get; set; }
        public string EmailAddress { get; set; }
        public string UserName { get; set; }
        public KeyValuePair<string, string>? Parameter1 { get; set; }
        public KeyValuePair<string, string>? Parameter2 { get; set; }

        public string ToQueryString(INetPromoterScoreSettings netPromoterScoreSettings, IDeviceIdentifier deviceIdentifiers)
        {
            if (netPromoterScoreSettings == null) throw new ArgumentNullException("netPromoterScoreSettings");
            if (deviceIdentifiers == null) throw new ArgumentNullException("deviceIdentifiers");

            // Every call reuses the same builder, so clearing it first keeps pairs from an earlier
            // call out of the result.
            _queryBuilder.Clear();
            Render(KeyProjId, netPromoterScoreSettings.Id);
            Render(KeyReleaseVersion, TryGetVersion());
            Render(KeyDevice, deviceIdentifiers.FriendlyDeviceName);
            Render(KeyLanguage, _culture.Language);
            Render(KeyPageUrl, "xaml");
            // Rating is a uint, so this pair is never skipped; the default of 0 is sent as rec=0.
            Render(KeyRec, Rating.ToString());
            Render(KeyText, Comments);
            Render(KeyEmail, EmailAddress);
            Render(KeyImei, deviceIdentifiers.Imei);
            RenderHashed(KeyNokiaAccount, UserName);

            // Each optional parameter pair is added only when it is set. Even then, Render drops a
            // blank name or value on its own.
            if (Parameter1 != null)
            {
                Render(KeyGenParam1Name, Parameter1.Value.Key);
                Render(KeyGenParam1Value, Parameter1.Value.Value);
            }
            if (Parameter2 != null)
            {
                Render(KeyGenParam2Name, Parameter2.Value.Key);
                Render(KeyGenParam2Value, Parameter2.Value.Value);
            }

            // Rendered last with no trailing '&'. If SourceId is blank, nothing is appended, and
            // the string ends with the '&' left by the previous pair.
            Render(KeySourceId, netPromoterScoreSettings.SourceId, true);

            return _queryBuilder.ToString();
        }

        /// <summary>
        /// Appends key=escaped-value, followed by '&amp;' unless last is true; null, empty or
        /// whitespace values add nothing. For example, Comments "great app" yields
        /// fb-text=great%20app&amp;.
        /// </summary>
        private void Render(string key, string value, bool last = false)
        {
            if (!String.IsNullOrWhiteSpace(value))
            {
                value = Uri.EscapeDataString(value);
                _queryBuilder.Append(key);
                _queryBuilder.Append('=');
                _queryBuilder.Append(value);

                if (!last)
                    _queryBuilder.Append('&');
            }
        }

        private void RenderHashed(string key, string value)
        {
            if (!String.IsNullOrWhiteSpace(value))
            {
                // Hashes the UTF-8 bytes of the value with SHA-1. The 20-byte digest becomes 28
                // Base64 characters.
                HashAlgorithmProvider objAlgProv = HashAlgorithmProvider.OpenAlgorithm(HashAlgorithmNames.Sha1);
                IBuffer buffMsg = CryptographicBuffer.ConvertStringToBinary(value, BinaryStringEncoding.Utf8);
                IBuffer buffHash = objAlgProv.HashData(buffMsg);

                // Rejects a digest whose length differs from the algorithm's declared hash length.
                if (buffHash.Length != objAlgProv.HashLength)
                    throw new Exception("There was an error creating the hash");

                // Base64 can contain '+', '/' and '=', so the value is escaped to keep it intact
                // in a query string. The pair always ends with '&'.
                string hashValue = Uri.EscapeDataString(CryptographicBuffer.EncodeToBase64String(buffHash));
                _queryBuilder.Append(key);
                _queryBuilder.Append('=');
                _queryBuilder.Append(hashValue);
                _queryBuilder.Append('&');
            }
        }

        /// <summary>
        /// Formats the package version as Major.Minor.Build.Revision, for example 1.2.3.4. If
        /// reading it throws, it returns "Unknown".
        /// </summary>
        private static string TryGetVersion()
        {
            try
            {
                PackageVersion version = Package.Current.Id.Version;
                return (version.Major + "." + version.Minor + "." + version.Build + "." + version.Revision);
            }
            catch
            {
                return "Unknown";
            }
        }

        private readonly ICulture _culture;
        private readonly StringBuilder _queryBuilder = new StringBuilder();
        private const string KeyPageUrl = "pageurl";
        private const string KeyProjId = "projid";
        private const string KeyVersion = "version";
        private const string KeySourceId = "sourceId";
        private const string KeyReleaseVersion = "release_version";
        private const string KeyRec = "rec";
        private const string KeyText = "fb-text";
        private const string KeyEmail = "fb-email";
        private const string KeyDevice = "device";
        private const string KeySw = "sw";
        private const string KeyCountry = "country";
        private const string KeyCity = "city";
        private const string KeyOperator = "operator";
        private const string KeyNokiaAccount = "nokiaAccount";
        private const string KeyLanguage = "surveyLanguage";
        private const string KeyImei = "imei";
        private const string KeySource = "source";
        private const string KeyGenParam1Name = "genericParameterName";
        private const string KeyGenParam1Value = "genericParameterValue";
        private const string KeyGenParam2Name = "genericParameter2Name";
        private const string KeyGenParam2Value = "genericParameter2Value";
    }
}
