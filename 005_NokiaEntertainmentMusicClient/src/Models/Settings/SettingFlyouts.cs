/*
 * Opens the settings flyouts. Each one is built and shown inside a lambda passed to the injected
 * Dispatcher's ToUi, with its title taken from Translation. Only the Music+ flyout is kept in a
 * field, so HideNokiaMusicPlusFlyout can hide it later and clear the reference. The About,
 * Options, Feedback and Licence flyouts are held only in locals, so this class has no way to hide
 * them. Showing Music+ also logs an analytics action when the user asked for it.
 */
namespace Nokia.Entertainment.Music.Client.Models.Settings
{
    using System;
    using System.Runtime.CompilerServices;
    using Nokia.Entertainment.Music.Client.ViewModels;
    using Nokia.Entertainment.Music.Client.Views.Settings;
    using Nokia.Entertainment.Music.Client.Models.Analytics;
    using Nokia.Entertainment.Music.Client.Strings;
    using Nokia.Music.Features.Platform;

    /// <summary>
    /// Setting flyouts class
    /// </summary>
    internal sealed class SettingFlyouts : ISettingFlyouts
    {
        /// <summary>
        /// Set by each ShowNokiaMusicPlusFlyout and cleared by HideNokiaMusicPlusFlyout. A second
        /// show overwrites it, so only the latest Music+ flyout can be hidden here.
        /// </summary>
        NokiaMusicPlus _nokiaMusicPlusFlyout;

        /// <summary>
        /// Both injected properties are write-only from outside. They must be set before any method
        /// here runs, since every method uses Dispatcher.
        /// </summary>
        [Inject]
        public IDispatcher Dispatcher { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        /// <summary>
        /// Shows the Nokia Music+ flyout.
        /// </summary>
        public void ShowNokiaMusicPlusFlyout(bool callInitiatedByUser, Type callerType, [CallerMemberName]string callerMethod = null)
        {
            Dispatcher.ToUi(() =>
            {
                this._nokiaMusicPlusFlyout = new NokiaMusicPlus()
                {
                    Title = Translation.NokiaMusicPlusHeading
                };

                this._nokiaMusicPlusFlyout.Show();
            });

            // The analytics call is made in the calling method, not inside the dispatched lambda.
            // callerType must be non-null when the flag is true.
            if (callInitiatedByUser)
            {
                // The type name and member name are joined with no separator: caller type Foo with
                // method Bar gives FooBar. CallerMemberName fills callerMethod when the caller
                // does not pass it.
                string callingMethodWithArgument = callerType.Name + callerMethod;
                MusicAnalytics.LogAction(AnalyticsEventType.MusicPlusFindOutMore, callingMethodWithArgument);
            }
        }

        /// <summary>
        /// Hides the Nokia Music+ flyout.
        /// </summary>
        public void HideNokiaMusicPlusFlyout()
        {
            Dispatcher.ToUi(() =>
            {
                // The null check makes hiding a no-op when nothing was shown or the flyout was
                // already hidden.
                if (_nokiaMusicPlusFlyout != null)
                {
                    _nokiaMusicPlusFlyout.Hide();
                    _nokiaMusicPlusFlyout = null;
                }
            });
        }

        /// <summary>
        /// Shows the About flyout.
        /// </summary>
        public void ShowAboutFlyout()
        {
            Dispatcher.ToUi(() =>
            {
                var aboutView = new AboutView()
                {
                    Title = Translation.SettingsAboutLink,
                };
                aboutView.Show();
            });
        }

        /// <summary>
        /// Shows the Options flyout.
        /// </summary>
        public void ShowOptionsFlyout()
        {
            Dispatcher.ToUi(() =>
            {
                var optionsView = new Options
                {
                    Title = Translation.SettingsUsageData
                };
                optionsView.Show();
            });
        }

        /// <summary>
        /// Shows the Feedback flyout.
        /// </summary>
        public void ShowFeedbackFlyout()
        {
            Dispatcher.ToUi(() =>
            {
                var netPromoterScoreEntry = new NetPromoterScoreEntry
                {
                    Title = Translation.NPSPageSubTile,
                };
                netPromoterScoreEntry.Show();
            });
        }

        /// <summary>
        /// Shows the Licences flyout
        /// </summary>
        public void ShowLicenceFlyout()
        {
            Dispatcher.ToUi(() =>
            {
                var licenseView = new LicenseView
                {
                    Title = Translation.AboutLicenseAgreementsHeader
                };
                licenseView.Show();
            });
        }
    }
}
