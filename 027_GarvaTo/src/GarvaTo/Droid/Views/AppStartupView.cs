/*
 * Runs the splash-styled startup screen, which shows terms and privacy links and a continue button
 * bound to the view model's accept command. On create it records an app start. On each resume it
 * sets the link text, queues the view model's InitAsync on a background thread and subscribes to
 * property and click events, and OnPause removes those subscriptions. Tapping a link loads that
 * link's URL from the view model into one lazily found WebView and shows it. Back first steps
 * through that WebView's history, then hides it. Property changes switch the window background on
 * the UI thread.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using GarvaTo.Droid.UIControls;
using GarvaTo.Features;
using GarvaTo.ViewModels;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// NoHistory keeps this activity off the back stack once the user leaves it, and
    /// ClearTaskOnLaunch clears the task above it when it is relaunched from the home screen.
    /// </summary>
    [Activity(
        NoHistory = true,
        Theme = "@style/Theme.GarvaTo.Splash",
        ScreenOrientation = ScreenOrientation.Portrait,
        ClearTaskOnLaunch = true)]

    public class AppStartupView : ViewBase
    {
        /// <summary>
        /// Null when the bound ViewModel is not an AppStartupViewModel; OnResume and OnPause guard
        /// against that, while the link handlers and OnCreateBindings expect it to be set.
        /// </summary>
        private AppStartupViewModel StartupViewModel
        {
            get
            {
                return ViewModel as AppStartupViewModel;
            }
        }

        // Using WebView class to display the TandC Links Page
        private WebView _webview;

        private TextView _termsHeaderTextView;
        private EnhancedButton _continueButton;

        /// <summary>
        /// Overridden to return false for this screen, which is where startup initialisation itself
        /// is launched.
        /// </summary>
        protected override bool CheckAppInitialisation
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Resolves the WebView on first read and stays null if the layout has no customWebview, so
        /// every caller checks for null.
        /// </summary>
        public WebView CustomWebView
        {
            get
            {
                if (_webview == null)
                {
                    ConfigureWebview();
                }

                return _webview;
            }
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            // Passing zero for both animation resources suppresses the transition animation when
            // this activity appears.
            OverridePendingTransition(0, 0);
            // The app start is registered before base.OnCreate runs.
            Features.Analytics.Collectors.AppStartAnalyticsCollector.RegisterAppStart();

            base.OnCreate(bundle);

            // Inflate layout.
            SetContentView(Resource.Layout.AppStartup);
        }

        protected override void OnResume()
        {
            OverridePendingTransition(0, 0);
            base.OnResume();

            // Looked up again on every resume instead of cached; OnPause does the same lookup so
            // it removes the handlers from these same views.
            var customLinkTermsView = this.FindViewById<TextView>(Resource.Id.startupServiceTermsLink);
            var customLinkPrivacyView = this.FindViewById<TextView>(Resource.Id.startupPrivacyPolicyLink);

            customLinkTermsView.TextFormatted = Strings.Translation.C_ServiceTermsLink.ToHtmlUnderline();
            customLinkPrivacyView.TextFormatted = Strings.Translation.C_PrivacyPolicyLink.ToHtmlUnderline();

            if (StartupViewModel != null)
            {
                // Subscribed before InitAsync is queued, so a ShowTermsAndConditions change raised
                // during initialisation is not missed.
                StartupViewModel.PropertyChanged += OnViewModelPropertyChanged;

                // This is a background thread
                Mvx.Resolve<IDispatcher>().ToBackground(StartupViewModel.InitAsync);
            }

            // Each handler added here is removed in OnPause; without that pairing, a pause and
            // resume would attach it twice and one tap would run it twice.
            customLinkTermsView.Click += OnServiceTermLinkClicked;
            customLinkPrivacyView.Click += OnPrivacyLinkClicked;
        }

        protected override void OnPause()
        {
            if (StartupViewModel != null)
            {
                StartupViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            var customLinkTermsView = this.FindViewById<TextView>(Resource.Id.startupServiceTermsLink);
            var customLinkPrivacyView = this.FindViewById<TextView>(Resource.Id.startupPrivacyPolicyLink);

            customLinkTermsView.Click -= OnServiceTermLinkClicked;
            customLinkPrivacyView.Click -= OnPrivacyLinkClicked;

            base.OnPause();
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name is matched as a string, so it must stay identical to the view model's
            // property name.
            if (e.PropertyName == "ShowTermsAndConditions")
            {
                if ((sender as AppStartupViewModel).ShowTermsAndConditions)
                {
                    // Marshalled to the UI thread because the change can come from InitAsync
                    // running on the background thread.
                    Dispatcher.ToUi(() => Window.SetBackgroundDrawableResource(Resource.Drawable.LargeSplash));
                }
                else
                {
                    Dispatcher.ToUi(() => Window.SetBackgroundDrawableResource(Resource.Drawable.PlaceholderBackground));
                }
            }
        }

        // supporting the back-key button to close the Web View
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Back is handled in order: step back in the WebView history if possible, otherwise
            // hide a visible WebView, and only when neither applies run the default handling;
            // returning true consumes the key.
            if (keyCode == Keycode.Back && CustomWebView != null && CustomWebView.CanGoBack())
            {
                CustomWebView.GoBack();
                return true;
            }

            if (keyCode == Keycode.Back && CustomWebView != null && CustomWebView.Visibility == ViewStates.Visible)
            {
                CustomWebView.Visibility = ViewStates.Invisible;
                return true;
            }

            return base.OnKeyDown(keyCode, e);
        }
        
        /// <summary>
        /// Method that sets up the WebView, should be called only once since WebView inflation is a hefty resource consumer in Android.
        /// </summary>
        private void ConfigureWebview()
        {
            // The early return keeps repeated calls from querying the view again or attaching a
            // second client.
            if (_webview != null)
            {
                return;
            }

            _webview = this.FindViewById<WebView>(Resource.Id.customWebview);
            if (_webview == null)
            {
                return;
            }

            // Subscribing to webview's client   
            _webview.SetWebViewClient(new CustomWebClient());
            // JavaScript is switched on for the pages loaded from the view model's link
            // properties.
            _webview.Settings.JavaScriptEnabled = true;
        }

        private void OnServiceTermLinkClicked(object sender, EventArgs e)
        {
            if (CustomWebView == null)
            {
                return;
            }

            // Loads only when nothing is loaded yet or another page is showing, so reopening the
            // same link just shows the page again. For example, terms, then privacy, then terms
            // loads three times, while terms twice in a row loads once.
            if (CustomWebView.Url == null || CustomWebView.Url != StartupViewModel.ServiceTermsLink)
            {
                // Either first load or URL changed
                CustomWebView.LoadUrl(StartupViewModel.ServiceTermsLink);
            }

            CustomWebView.Visibility = ViewStates.Visible;
        }

        private void OnPrivacyLinkClicked(object sender, EventArgs e)
        {
            if (CustomWebView == null)
            {
                return;
            }

            if (CustomWebView.Url == null || CustomWebView.Url != StartupViewModel.PrivacyLink)
            {
                // Either first load or URL changed
                CustomWebView.LoadUrl(StartupViewModel.PrivacyLink);
            }

            CustomWebView.Visibility = ViewStates.Visible;
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            // Replaces the header with the changed-terms heading when the view model reports new
            // terms; otherwise the layout's own text stays.
            if (StartupViewModel.IsNewTermsAndConditionsAvailable)
            {
                TermsHeaderTextView.Text = Strings.Translation.C_TermsChangedDialogueHeading;
            }

            var bindingSet = this.CreateBindingSet<AppStartupView, AppStartupViewModel>();

            // A tap on continue runs AcceptTermsCommand, but only after Apply is called on the
            // binding set.
            bindingSet.Bind(ContinueButton).For("Click").To(vm => vm.AcceptTermsCommand);
            bindingSet.Apply();
        }
        
        public class CustomWebClient : WebViewClient
        {
            /// <summary>
            /// Returning true after loading the URL into the same view keeps link navigation inside
            /// this WebView instead of handing it to another app.
            /// </summary>
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                view.LoadUrl(url);
                return true;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                // History is wiped after every finished page, which limits what the Back handling
                // in OnKeyDown can step back through.
                view.ClearHistory();

                base.OnPageFinished(view, url);
            }
        }

        protected TextView TermsHeaderTextView
        {
            get
            {
                // Found once and cached; ContinueButton below follows the same pattern.
                return _termsHeaderTextView ?? (_termsHeaderTextView = FindViewById<TextView>(Resource.Id.signUpTermsTxt));
            }
        }

        protected EnhancedButton ContinueButton
        {
            get
            {
                return _continueButton ?? (_continueButton = FindViewById<EnhancedButton>(Resource.Id.signUpContBtn));
            }
        }
    }
}
