/*
 * Holds the minimum and current terms-and-privacy versions as constants; no instances can be made.
 */
namespace GarvaTo.Features
{
    public class TermsPrivacyVersioning
    {
        public const int MinimumTermsPrivacyVersion = 1;
        public const int CurrentTermsPrivacyVersion = 1;

        private TermsPrivacyVersioning()
        {
        }
    }
}
