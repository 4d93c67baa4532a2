/*
 * Fixed external addresses held as compile-time string constants. They cover privacy and terms
 * pages, help pages, share links, a scanner page and a feedback deep link. Template members hold
 * composite-format placeholders that are filled before use.
 */
namespace Nokia.Media.MusicClient.Models.Environment
{
    [CoverageExclude]
    public static class ExternalUri
    {
        public const string CombinedTermsAndPrivacyUri = "http://www.vendor.example/about-vendor/privacy/m";

        /// <summary>
        /// Two placeholders, {0} and {1}, fill the path segments ahead of the fixed scanner suffix.
        /// </summary>
        public const string ComputerScannerUriTemplate = "http://www.radio-vendor.example/{0}/{1}/scanner";

        public const string LocalShareUrlTemplate = "http://music.vendor.example/{0}";

        public const string MusicPrivacyUri = "http://www.vendor.example/privacy-music";

        public const string NokiaPrivacyUri = "http://www.vendor.example/mmo-privacypolicy";// default - localised based on the locale being used

        /// <summary>
        /// Feedback deep link with six placeholders, {0} to {5}, in its query parameters; the
        /// orientation and environment values are fixed.
        /// </summary>
        public const string NPSApolloUriTemplate = "nokiafeedback://app/?projectId={0}&sourceId={1}&release={2}&appName={3}&appNameCap={4}&supportedOrientations=Portrait&environment=PROD&genName1=UserType&genValue1={5}";

        public const string NmuExtensionVoucherHelpUri = "http://link.vendor.example/support/musicnmurenewals";

        public const string PremiumMoreInfoUri = "http://link.vendor.example/support/musicpremium";

        /// <summary>
        /// Two placeholders: {0} is the first path segment and {1} the last.
        /// </summary>
        public const string RadioShareUrlTemplate = "http://music.vendor.example/{0}/r/Product/r/r/{1}";

        public const string TwitterUri = "http://www.twitter.com/";

        public const string NokiaServiceTermsUri = "http://www.vendor.example/mmo-serviceterms"; // default - localised based on the locale being used
    }
}
