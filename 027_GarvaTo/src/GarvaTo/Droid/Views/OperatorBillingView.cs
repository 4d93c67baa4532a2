/*
 * Web-based operator billing screen built on Xamarin.Auth's WebAuthenticatorActivity, which drives
 * the layout, toolbar and web view supplied here. BeginProgress and EndProgress toggle a progress
 * bar. Hiding the bar is delayed and marshalled back to the UI thread through an IDispatcher
 * resolved from the Mvx container. Pressing the toolbar's home button tells the billing broker to
 * cancel the process before the normal up navigation runs.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Content.PM;
using Cirrious.CrossCore;
using GarvaTo.Features;
using Xamarin.Auth;

namespace GarvaTo.Droid.Views
{
    [Android.App.Activity(Theme = "@style/Theme.GarvaTo.Authentication", ScreenOrientation = ScreenOrientation.Portrait, ParentActivity = typeof(SubscriptionPackagesView))]
    public class OperatorBillingView : WebAuthenticatorActivity
    {
        private WebView _webview;
        /// <summary>
        /// Set by BeginProgress and cleared by EndProgress; the delayed hide reads it, so a
        /// progress restarted within the delay keeps the bar visible.
        /// </summary>
        private bool _inProgress;
        private IDispatcher _dispatcher;

        internal IDispatcher Dispatcher
        {
            get
            {
                if (_dispatcher == null)
                {
                    // Resolved on first use and then cached.
                    _dispatcher = Mvx.Resolve<IDispatcher>();
                }
                return _dispatcher;
            }
        }

        protected override WebView WebView
        {
            get
            {
                if (_webview == null)
                {
                    _webview = FindViewById<WebView>(Resource.Id.OperatorBillingWebView);
                }

                return _webview;
            }
        }

        private IOperatorBillingBroker Broker
        {
            get
            {
                // Resolved from the container on every access rather than cached.
                return Mvx.Resolve<IOperatorBillingBroker>();
            }
        }

        protected override void OnSetContent()
        {
            SetContentView(Resource.Layout.OperatorBilling);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.actionbar);
            if (toolbar != null)
            {
                SetSupportActionBar(toolbar);
                // Empty title, so the toolbar shows only the up button.
                SupportActionBar.Title = string.Empty;
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetHomeButtonEnabled(true);
            }

            // The bar starts hidden until BeginProgress shows it.
            FindViewById<ProgressBar>(Resource.Id.VoucherProgress).Visibility = ViewStates.Invisible;
        }

        protected override void BeginProgress(string message)
        {
            base.BeginProgress(message);

            _inProgress = true;
            FindViewById<ProgressBar>(Resource.Id.VoucherProgress).Visibility = ViewStates.Visible;
        }

        protected override void EndProgress()
        {
            base.EndProgress();
            _inProgress = false;

            // Delibrately delaying removing the progress so the activity can clean itself up.
            Task.Run(async () =>
            {
                // For example, if EndProgress runs and BeginProgress follows 100 ms later,
                // _inProgress is true when the 250 ms wait ends, and the bar stays visible.
                await Task.Delay(250);

                if (!_inProgress)
                {
                    var progress = FindViewById<ProgressBar>(Resource.Id.VoucherProgress);
                    // The continuation runs on a thread-pool thread, so the visibility change is
                    // posted to the UI thread through the dispatcher.
                    Dispatcher.ToUi(() => progress.Visibility = ViewStates.Invisible);
                }
            });
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Only the home (up) item cancels the process; every other item goes straight to the
            // base handler.
            if (item != null && item.ItemId == Android.Resource.Id.Home)
            {
                Broker.CancelProcess();
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
