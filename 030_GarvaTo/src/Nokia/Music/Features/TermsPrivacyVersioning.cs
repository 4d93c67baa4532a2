namespace Nokia.Music.Features
{
    /// <summary>
    /// Terms and privacy version numbers.
    /// </summary>
    public class TermsPrivacyVersioning
    {

        /// <summary>
        /// The minimum version 
        /// </summary>
        public const int MinimumTermsPrivacyVersion = 1;

        /// <summary>
        /// The current version.
        /// </summary>
        public const int CurrentTermsPrivacyVersion = 1;

    }
}
