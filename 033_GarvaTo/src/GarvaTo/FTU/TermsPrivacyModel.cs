using GarvaTo.Features;
using GarvaTo.Features.UserHistory;

namespace GarvaTo.FTU
{
    /// <summary>
    /// Manages the collection of the settings exposed on the FTU experience.
    /// </summary>
    public sealed class TermsPrivacyModel : ITermsPrivacyModel
    {
        private readonly IApplicationSettings _applicationSettings;
        private readonly IAnalyticsSettings _analyticsSettings;

        /// <summary>
        /// Initialises a new instance of the <see cref="TermsPrivacyModel"/> class.
        /// </summary>
        /// <param name="applicationSettings">The application settings used to define the settings exposed on the FTU.</param>
        /// <param name="analyticsSettings">The GarvaTo music analytics settings.</param>
        public TermsPrivacyModel(IApplicationSettings applicationSettings, IAnalyticsSettings analyticsSettings)
        {
            _applicationSettings = applicationSettings;
            _analyticsSettings = analyticsSettings;

            // A location setting that was never chosen (null) starts as off.
            UseMyLocation = _applicationSettings.UseMyLocation ?? false;
            // Both choices are edited locally and reach storage only through MarkTermsAccepted, so
            // leaving the flow before that keeps the stored settings unchanged.
            AllowUsageData = _analyticsSettings.MusicAnalyticsEnabled;
        }

        /// <inheritdoc />
        public bool AllowUsageData { get; set; }

        /// <inheritdoc />
        public bool UseMyLocation { get; set; }

        /// <inheritdoc />
        public void MarkTermsAccepted()
        {
            // The accepted version is written before the two choices are stored.
            _applicationSettings.AcceptedTermsPrivacyVersion = 1;
            _applicationSettings.UseMyLocation = UseMyLocation;
            _analyticsSettings.MusicAnalyticsEnabled = AllowUsageData;
        }
    }
}
