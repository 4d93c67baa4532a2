/*
 * Holds two settable privacy choices and records that terms were accepted.
 */
namespace GarvaTo.FTU
{
    public interface ITermsPrivacyModel
    {
        bool AllowUsageData { get; set; }

        bool UseMyLocation { get; set; }

        void MarkTermsAccepted();
    }
}
