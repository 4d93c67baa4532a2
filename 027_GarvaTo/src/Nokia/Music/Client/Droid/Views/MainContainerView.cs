/*
 * Main activity that hosts four tab pages through its base class, which is given the container
 * layout, the tab content area, the toolbar and the tab indicator layout to build them. The base
 * class turns the TabInfo list from GetTabs into tabs; each tab carries its view type, its icons,
 * an MvvmCross view model request and the page reported to navigation analytics. While the
 * activity is in the foreground it listens to the view model's property changes and shows or hides
 * the action bar as the app startup state changes. Back presses go first to whichever fragment is
 * visible.
 */
namespace Nokia.Music.Client.Droid.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using Cirrious.CrossCore;
    using global::Nokia.Music.Client.Droid.ClientSpecific;
    using global::Nokia.Music.Client.Droid.Views.Fragments;
    using global::Nokia.Music.Client.Droid.Views.Fragments.MainContainer;
    using global::Nokia.Music.Features.Advertising;
    using global::Nokia.Music.Features.Analytics.Collectors;
    using global::Nokia.Music.Features.Types.Home;
    using global::Nokia.Music.ViewModels;
    using global::Nokia.Music.ViewModels.Radio;
    using Cirrious.MvvmCross.ViewModels;
    using Android.Support.V4.App;
    using Nokia.Music.Client.Droid.Analytics;

    /// <summary>
    ///     Main screen with Action Bar tabs navigation.
    /// </summary>
    [Activity(
      Label = "@string/C_ApplicationName",
      LaunchMode = LaunchMode.SingleTask,
      ScreenOrientation = ScreenOrientation.Portrait,
      Theme = "@style/Theme.GarvaTo")]
    internal class MainContainerView : ActionBarTabsContainerViewBase
    {
        /// <summary>
        /// Passes the layout and view ids the base class needs to build the tab host.
        /// </summary>
        public MainContainerView()
            : base(
                Resource.Layout.MainContainer,
                Resource.Id.TabContent,
                Resource.Id.Toolbar,
                Resource.Layout.TabIndicator)
        {
        }

        /// <summary>
        /// Looks the controller up in the Mvx container on every read; nothing is cached here.
        /// </summary>
        public IAdvertisingController AdvertisingController
        {
            get { return Mvx.Resolve<IAdvertisingController>(); }
        }

        /// <summary>
        /// Null if ViewModel is some other type; OnResume and OnPause dereference it without a
        /// check, so the bound view model must be a MainContainerViewModel.
        /// </summary>
        MainContainerViewModel MainContainerViewModel
        {
            get { return ViewModel as MainContainerViewModel; }
        }

        protected override void OnInflateMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.MainStub, menu);
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Runs before base.OnCreate: this screen slides in from the bottom while the previous
            // one fades out.
            OverridePendingTransition(Resource.Animation.slide_in_bottom, Resource.Animation.fade_out);

            base.OnCreate(bundle);

            // Empty title so only the logo shows; the up arrow is off but the home button still
            // responds.
            this.SupportActionBar.Title = string.Empty;
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(false);
            this.SupportActionBar.SetHomeButtonEnabled(true);
            this.SupportActionBar.SetLogo(Resource.Drawable.ic_logo_nokia_music);
        }

        public override void OnBackPressed()
        {
            // The visible tab page is the first non-null fragment whose UserVisibleHint is true;
            // if it does not implement IOnBackPressedListener, the cast yields null and the
            // default back handling runs.
            var page = this.SupportFragmentManager.Fragments.FirstOrDefault(item => item != null && item.UserVisibleHint) as IOnBackPressedListener;

            if (page != null)
            {
                // A listener that returns false has consumed the press, so the activity does
                // nothing; true lets base handling run.
                if (!page.OnBackPressed())
                {
                    return;
                }
            }

            base.OnBackPressed();
        }

        protected override void OnResume()
        {
            // Matched by the unsubscribe in OnPause, so the handler is attached once per resume
            // cycle and never while paused.
            this.MainContainerViewModel.PropertyChanged += this.MainContainerViewModel_PropertyChanged;

            // Every tab except the create-a-mix home view hides the keyboard on resume.
            if (this.CurrentTab != null && this.CurrentTab.ViewType != typeof(CreateAMixHomeView))
            {
                this.HideKeyboard();
            }

            base.OnResume();

            if (this.CurrentTab != null)
            {
                // Reports the tab's NavigationPage to analytics after the base resume; a null
                // CurrentTab reports nothing.
                Mvx.Resolve<INavigationAnalyticsCollector>().RegisterPage(this.CurrentTab.NavigationPage);
            }
        }

        protected override void OnPause()
        {
            this.MainContainerViewModel.PropertyChanged -= this.MainContainerViewModel_PropertyChanged;

            base.OnPause();
        }

        void MainContainerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the AppStartupState property is handled, matched by its name string; other
            // changes are ignored.
            if ("AppStartupState".Equals(e.PropertyName))
            {
                // The bar is visible only in the Initial state; any other startup state hides it.
                if (MainContainerViewModel.AppStartupState == AppStartupState.Initial)
                {
                    this.SupportActionBar.Show();
                    return;
                }

                this.SupportActionBar.Hide();
            }
        }

        /// <summary>
        /// List order is tab order: play me, for you, create a mix, offline radio. Each Description
        /// is the name of a NavigationPage value.
        /// </summary>
        protected override IList<TabInfo> GetTabs()
        {
            var tabs = new List<TabInfo>();

            tabs.Add(new TabInfo
            {
                Description = Features.UserHistory.Schema.NavigationPage.PlayMeHome.ToString(),
                ViewType = typeof(PlayMeView),
                Icon = Resource.Drawable.ic_tab_playme,
                SelectIcon = Resource.Drawable.ic_tab_playme_sel,
                NavigationPage = Features.UserHistory.Schema.NavigationPage.PlayMeHome,
                ViewModelRequest = Cirrious.MvvmCross.ViewModels.MvxViewModelRequest.GetDefaultRequest(typeof(PlayMeViewModel))
            });

            tabs.Add(new TabInfo
            {
                Description = Features.UserHistory.Schema.NavigationPage.ForYouHome.ToString(),
                ViewType = typeof(MixesContainerView),
                Icon = Resource.Drawable.ic_tab_forYou,
                SelectIcon = Resource.Drawable.ic_tab_forYou_sel,
                NavigationPage = Features.UserHistory.Schema.NavigationPage.ForYouHome,
                ViewModelRequest = Cirrious.MvvmCross.ViewModels.MvxViewModelRequest.GetDefaultRequest(typeof(MixesContainerViewModel))
            });

            // Description uses CreateAMixHome, but analytics is given CreateAMixAll when this tab
            // is registered in OnResume.
            tabs.Add(new TabInfo
            {
                Description = Features.UserHistory.Schema.NavigationPage.CreateAMixHome.ToString(),
                ViewType = typeof(CreateAMixHomeView),
                Icon = Resource.Drawable.ic_tab_create,
                SelectIcon = Resource.Drawable.ic_tab_create_sel,
                NavigationPage = Features.UserHistory.Schema.NavigationPage.CreateAMixAll,
                ViewModelRequest = Cirrious.MvvmCross.ViewModels.MvxViewModelRequest.GetDefaultRequest(typeof(CreateAMixHomeViewModel))
            });

            tabs.Add(new TabInfo
            {
                Description = Features.UserHistory.Schema.NavigationPage.OfflineRadio.ToString(),
                ViewType = typeof(OfflineRadioView),
                Icon = Resource.Drawable.ic_tab_downloaded_music,
                SelectIcon = Resource.Drawable.ic_tab_downloaded_music_sel,
                NavigationPage = Features.UserHistory.Schema.NavigationPage.OfflineRadio,
                ViewModelRequest = Cirrious.MvvmCross.ViewModels.MvxViewModelRequest.GetDefaultRequest(typeof(OfflineRadioViewModel))
            });

            return tabs;
        }
    }
}
