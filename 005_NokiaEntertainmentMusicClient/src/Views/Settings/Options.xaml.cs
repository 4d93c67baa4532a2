using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Strings;

namespace Nokia.Entertainment.Music.Client.Views.Settings
{
    /// <summary>
    /// The options flyout of the settings pane: sending usage data (personalisation) and using
    /// artist images on the lock screen.
    /// </summary>
    internal sealed partial class Options
    {
        public Options()
        {
            InitializeComponent();
            DataContext = Kernel_OptionsViewModel.Get();
            UsageDataHeading.Text = Translation.SettingsUsageDataCollectInfoHeader;
            UsageDataBody.Text = Translation.SettingsUsageDataCollectInfoBody;
            LockScreenHeading.Text = Translation.SettingsOptionsArtistImageHeading;
        }
    }
}
