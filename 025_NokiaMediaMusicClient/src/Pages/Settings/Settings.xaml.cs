using System.Diagnostics.CodeAnalysis;

namespace Nokia.Media.MusicClient.Pages.Settings
{
    /// <summary>
    /// Description for Settings.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Long pages might have have lots of couplings")]
	[CoverageExcludeAttribute]
    public partial class Settings : Nokia.Media.MusicClient.Pages.Settings.SettingsCore
    {
        /// <summary>
        /// Initializes a new instance of the Settings class.
        /// </summary>
        public Settings()
        {
            // Loads the page's markup and links its named controls. Nothing else is set up in this
            // constructor.
            this.InitializeComponent();
        }
    }
}
