/*
 * Startup activity that records the app start for analytics, shows the startup layout with an
 * empty menu, and starts the startup view model's async initialisation on a background thread on
 * each resume.
 */
using Android.App;
using Android.Views;
using Android.OS;
using Nokia.Music.Features.Analytics.Collectors;
using Nokia.Music.ViewModels;
using Cirrious.CrossCore;
using Nokia.Music.Features;


namespace Nokia.Music.Client.Droid.Views
{
    [Activity]
    public class AppStartupView : ViewBase
    {
        /// <summary>
        /// The transition override and the app start registration both run before base.OnCreate.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            // remove default animation
            this.OverridePendingTransition(Resource.Animation.none, 0);
            // Register app start
            AppStartAnalyticsCollector.RegisterAppStart();

            base.OnCreate(bundle);
            SetContentView(Resource.Layout.app_startup_view);
        }

        protected override void OnInflateMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.none, menu);
        }

        /// <summary>
        ///  Fires every time view fires - IMPORTANT!
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            // The as cast gives null for any other view model type, which skips initialisation.
            // Because this runs on every resume, InitAsync can be started more than once.
            var startupViewModel = this.ViewModel as AppStartupViewModel;

            if (startupViewModel != null)
            {
                Mvx.Resolve<IDispatcher>().ToBackground(() => startupViewModel.InitAsync());
            }
        }
    }
}
