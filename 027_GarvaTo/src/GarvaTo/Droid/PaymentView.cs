/*
 * Activity hosting the web page of the subscription flow started by AndroidSubscriptionBroker. It
 * uses its own layout with a toolbar, a WebView and a progress bar. While resumed, it listens to
 * the broker's OnCompleted and OnError events and finishes itself when either fires. Progress
 * shown by the base web authenticator drives the spinner, and hiding the spinner is delayed to
 * avoid flicker.
 */
using Android.App;
using Android.OS;
using Android.Content.PM;
using Android.Widget;
using System;
using Xamarin.Auth;
using GarvaTo.Features;
using Cirrious.CrossCore;
using System.Threading.Tasks;
using Android.Views;
using Android.Webkit;
using GarvaTo.Features.Account.Subscriptions;

namespace GarvaTo.Droid
{
  [Activity(ScreenOrientation = ScreenOrientation.Landscape)]
  public class PaymentView : WebAuthenticatorActivity
  {
    // Hold on to a reference to the webview as doing it multiple times results in crashes because the webview will try and add itself to the view when already added.
    private WebView _webview;
    private bool _inProgress = false;
    private IDispatcher _dispatcher;

    internal IDispatcher Dispatcher
    {
      get
      {
        if (_dispatcher == null)
        {
          // Resolved lazily on first use and reused afterwards.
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
          _webview = FindViewById<WebView>(Resource.Id.webView);
        }
        return _webview;
      }
    }

    /// <summary>
    /// Resolved on every access. The removals in OnPause only detach the handlers if Mvx returns
    /// the same broker that OnResume subscribed to.
    /// </summary>
    private ISubscriptionBroker Broker { get { return Mvx.Resolve<ISubscriptionBroker>(); } }

    protected override void OnPause()
    {
      Broker.OnCompleted -= SubscriptionBroker_OnCompleted;
      Broker.OnError -= SubscriptionBroker_OnError;
      base.OnPause();
    }

    protected override void OnResume()
    {
      base.OnResume();
      Broker.OnCompleted += SubscriptionBroker_OnCompleted;
      Broker.OnError += SubscriptionBroker_OnError;
    }

    private void SubscriptionBroker_OnCompleted(object sender, EventArgs e)
    {
      Finish();
    }

    private void SubscriptionBroker_OnError(object sender, string e)
    {
      Finish();
    }

    protected override void OnSetContent()
    {
      SetContentView(Resource.Layout.PaymentView);

      // Set up the custom action bar.
      var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.Toolbar);

      if (toolbar != null)
      {
        SetSupportActionBar(toolbar);

        // Title is the authenticator's Title, which the broker sets to "Subscribe".
        SupportActionBar.Title = Title;
        SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        SupportActionBar.SetHomeButtonEnabled(true);
      }

      FindViewById<ProgressBar>(Resource.Id.PanelControlProgressBar).Visibility = ViewStates.Invisible;
    }

    public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
    {
      // Every menu item, including the home/up button, is treated as up navigation.
      OnNavigateUp();
      return true;
    }

    protected override void BeginProgress(string message)
    {
      base.BeginProgress(message);
      _inProgress = true;
      FindViewById<ProgressBar>(Resource.Id.PanelControlProgressBar).Visibility = ViewStates.Visible;
    }


    protected override void EndProgress()
    {
      base.EndProgress();
      _inProgress = false;

      // Pad out the spinner a bit to prevent a quick flash.
      Task.Run(async () =>
      {
        // If BeginProgress runs again within these 250 ms, _inProgress is true again and the
        // spinner stays. For example, an End followed by a Begin 100 ms later never hides it.
        await Task.Delay(250);

        if (!_inProgress)
        {
          var progress = FindViewById<ProgressBar>(Resource.Id.PanelControlProgressBar);

          // Visibility is changed through the dispatcher so the update runs on the UI thread.
          Dispatcher.ToUi(() =>
          {
            progress.Visibility = ViewStates.Invisible;
          });
        }
      });
    }
  }
}
