using GarvaTo.Features.NPS;

namespace GarvaTo.ViewModels.Settings
{
    /// <summary>
    /// The Net Promoter Score config settings, this class allows configuration for building in
    /// correctly per app without touching any common code.
    /// </summary>
    [CoverageExclude]
    public sealed class NetPromotorScoreSettings : INetPromoterScoreSettings
    {
        /// <summary>
        /// This is the URL that is used for the network requests because it needs to be secure.
        /// </summary>
        private const string BaseUrlConst = "https://survey.example/api.php";

        /// <summary>
        /// The survey id.
        /// </summary>
        private const string IdConst = "YOUR_SURVEY_ID";

        /// <summary>
        /// The source id.
        /// </summary>
        private const string SourceIdConst = "YOUR_SOURCE_ID";

        /// <summary>
        /// Initializes a new instance of the <see cref="NetPromotorScoreSettings"/> class.
        /// </summary>
        public NetPromotorScoreSettings()
        {
        }

        /// <summary>
        /// Gets the secure URL from the consts.
        /// </summary>
        public string BaseUrl
        {
            get
            {
                // Every instance returns this same compile-time constant, so a new address only
                // needs this app rebuilt, not the shared survey code. Keep the https scheme
                // because the survey requests must be sent securely.
                return BaseUrlConst;
            }
        }

        /// <summary>
        /// Gets the Id consts.
        /// </summary>
        public string Id
        {
            get
            {
                // Constant and never null; each app sets its own survey id here.
                return IdConst;
            }
        }

        /// <summary>
        /// Gets the SourceId consts.
        /// </summary>
        public string SourceId
        {
            get
            {
                // Also fixed per build; the shared code reads it only through
                // INetPromoterScoreSettings.
                return SourceIdConst;
            }
        }
    }
}
