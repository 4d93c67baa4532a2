/*
 * Runs the subscription flow on Android. SubscribeAsync builds a SubscriptionAuthenticator for the
 * given start and end URLs and hooks its Completed and Error events. It opens the authenticator's
 * web UI in PaymentView and awaits a TaskCompletionSource that those handlers complete. The
 * handlers also raise the broker's own events, which PaymentView listens to so it can close
 * itself. Each call replaces the shared _authenticator and _taskCompletionSource, so an
 * overlapping second call takes over the pending source.
 */
using Cirrious.CrossCore.Droid.Platform;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Authentication;
using GarvaTo.Features.Account.Subscriptions;
using GarvaTo.Features.Utilities.Logging;
using System;
using System.Threading.Tasks;
using Xamarin.Auth;

namespace GarvaTo.Droid
{
  public sealed class AndroidSubscriptionBroker : ISubscriptionBroker
  {
    private readonly IMvxAndroidCurrentTopActivity _topActivity;
    private SubscriptionAuthenticator _authenticator;
    /// <summary>
    /// Completed by whichever authenticator handler fires first. TrySetResult ignores any later
    /// completion, so a Completed followed by an Error cannot throw.
    /// </summary>
    private TaskCompletionSource<AuthenticationResult> _taskCompletionSource;
    public AndroidSubscriptionBroker(IMvxAndroidCurrentTopActivity topActivity)
    {
      _topActivity = topActivity;
    }

    public event EventHandler OnCompleted;
    public event EventHandler OnCancelled;
    public event EventHandler OnFailed;
    public event EventHandler<string> OnError;
    public event EventHandler OnConnectionFailure;
    public event EventHandler OnTerritoryConflict;

    public async Task<AuthenticationResult> SubscribeAsync(string startUrl, string endurl)
    {
      _authenticator = new SubscriptionAuthenticator(
        clientId: "null",
        scope: null,
        authorizeUrl: new Uri(startUrl),
        redirectUrl: new Uri(endurl), 
        getUsernameCallback:null)
      {
        Title = "Subscribe",
        AllowCancel = true,
        ShowUIErrors = false
      };

      _authenticator.Completed += OnSubscribeCompleted;
      _authenticator.Error += OnSubscribeError;

      _taskCompletionSource = new TaskCompletionSource<AuthenticationResult>();
      // Launches the authenticator's web UI inside PaymentView on top of the current activity. The
      // method then suspends until one of the handlers below sets the result.
      _topActivity.Activity.StartActivity(_authenticator.GetUI(_topActivity.Activity, typeof(PaymentView)));

      // Wait for the OnSubscribeComplete or OnSubscribeError to return.
      AuthenticationResult result = await _taskCompletionSource.Task;

      return result;
    }

    void OnSubscribeError(object sender, AuthenticatorErrorEventArgs args)
    {
      Logger.Error(this, "Error during subscription: {0}", args.Message);

      // Returning here leaves the task pending and raises no event, so the caller keeps waiting
      // for a later Completed or Error.
      if (args.Message == "Expected access_token in response, but did not receive one.")
      {
        // Ignore this.
        return;
      }

      _taskCompletionSource.TrySetResult(default(AuthenticationResult));

      // A message that parses as a WebView ClientError name and a message matching none of the
      // strings below both end up on OnError. Only the exact strings "cancel" and
      // "territory_mismatch" get their own events.
      var error = Android.Webkit.ClientError.Unknown; 
      if (Enum.TryParse(args.Message, ignoreCase:true, result:out error))
      {
        if (OnError != null)
        {
          OnError(this, args.Message);
        }
      }
      else if (args.Message == "cancel")
      {
        if (OnCancelled != null)
        {
          OnCancelled(this, EventArgs.Empty);
        }
      }
      else if (args.Message == "territory_mismatch")
      {
        if (OnTerritoryConflict != null)
        {
          OnTerritoryConflict(this, EventArgs.Empty);
        }
      }
      else
      {
        if (OnError != null)
        {
          OnError(this, args.Message);
        }
      }
    }

    void OnSubscribeCompleted(object sender, AuthenticatorCompletedEventArgs args)
    {
      Logger.Info(this, "Subscription finished, is authenticated: {0}", args.IsAuthenticated);
      // An unauthenticated completion gives the default result and raises no event.
      _taskCompletionSource.TrySetResult(args.IsAuthenticated ? new AuthenticationResult(AuthStatus.Ok, null, null) : default(AuthenticationResult));

      if (args.IsAuthenticated)
      {
        if (OnCompleted != null)
        {
          OnCompleted(this, EventArgs.Empty);
        }
      }
    }
  }
}
