using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.UserHistory;

namespace Nokia.Music.FTU
{
    /// <summary>
    /// The terms privacy model, cross-platform.
    /// </summary>
    public sealed class TermsPrivacyModel : ITermsPrivacyModel
    {
        private readonly IApplicationSettings _applicationSettings;
        private readonly IAnalyticsSettings _analyticsSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="TermsPrivacyModel"/> class.
        /// </summary>
        /// <param name="applicationSettings">The platform's application settings.</param>
        /// <param name="analyticsSettings">The analytics settings.</param>
        public TermsPrivacyModel(IApplicationSettings applicationSettings, IAnalyticsSettings analyticsSettings)
        {
            _applicationSettings = applicationSettings;
            _analyticsSettings = analyticsSettings;

            // Both toggles start from the stored values so the screen shows earlier choices;
            // nothing is written back until MarkTermsAccepted.
            UseMyLocation = _applicationSettings.Value<bool>("UseMyLocationKey");
            AllowUsageData = _analyticsSettings.MusicAnalyticsEnabled;
        }

        public bool AllowUsageData { get; set; }

        public bool UseMyLocation { get; set; }

        /// <summary>
        /// When the user does the FTU, we need to persist their preferences around certain user settings.
        /// </summary>
        public void MarkTermsAccepted()
        {
            // Store the version number of the current terms that we support
            _applicationSettings.PutValue("AcceptedTermsPrivacyVersionKey", 1);

            // Choices are persisted only on acceptance, together with the accepted terms version.
            _applicationSettings.PutValue("UseMyLocationKey", UseMyLocation);
            _analyticsSettings.MusicAnalyticsEnabled = AllowUsageData;
        }
    }
}
