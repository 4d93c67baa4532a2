/*
 * Exposes two option toggles for a settings page. Each reads and writes straight through the
 * injected tablet settings object, so no value is cached here and no change notification is
 * raised. Changing the lock-screen option also logs the new value to analytics; the analytics
 * toggle itself is stored without logging.
 */
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.ViewModels.Settings
{
    internal sealed class OptionsViewModel : ViewModelBase
    {
        public OptionsViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        [Inject]
        public IApplicationSettingsTablet ApplicationSettingsTablet { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        public bool MusicAnalyticsEnabled
        {
            get { return ApplicationSettingsTablet.MusicAnalyticsEnabled; }
            set { ApplicationSettingsTablet.MusicAnalyticsEnabled = value; }
        }

        public bool SetLockScreenEnabled
        {
            get
            {
                return ApplicationSettingsTablet.SetLockScreenEnabled;
            }

            set
            {
                ApplicationSettingsTablet.SetLockScreenEnabled = value;
                // The value is logged in its string form, "True" or "False".
                MusicAnalytics.LogAction(AnalyticsEventType.AllowArtistWallpaper, value.ToString());
            }
        }
    }
}
