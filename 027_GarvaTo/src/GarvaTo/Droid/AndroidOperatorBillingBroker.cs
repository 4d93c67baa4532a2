using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Cirrious.CrossCore.Droid.Platform;
using GarvaTo.Droid.ClientSpecific;
using GarvaTo.Droid.Views;
using GarvaTo.Features;
using GarvaTo.Features.Utilities.Logging;
using Xamarin.Auth;

namespace GarvaTo.Droid
{
    /// <summary>
    /// Operator billing: the operator's payment page (the "url" parameter of the payment the music
    /// service started, with the other parameters added to it) opens in OperatorBillingView, and
    /// the flow ends when the page returns to the payment's completion address: with a
    /// transaction id and status, cancelled, or failed.
    /// </summary>
    public class AndroidOperatorBillingBroker : IOperatorBillingBroker
    {
        public const string UrlParameter = "url";

        private readonly IMvxAndroidCurrentTopActivity _topActivity;
        private TaskCompletionSource<OperatorBillingResult> _result;
        private AndroidOperatorBillingAuthenticator _authenticator;

        public AndroidOperatorBillingBroker(IMvxAndroidCurrentTopActivity topActivity)
        {
            _topActivity = topActivity;
        }

        public Task<OperatorBillingResult> SubscribeAsync(Dictionary<string, string> parameters, Uri endUrl)
        {
            _result = new TaskCompletionSource<OperatorBillingResult>();

            string startUrl;
            if (parameters == null || !parameters.TryGetValue(UrlParameter, out startUrl) || !Uri.IsWellFormedUriString(startUrl, UriKind.Absolute))
            {
                Logger.Warning(this, "Operator billing started without a payment page");
                _result.TrySetResult(new OperatorBillingResult(null, "no_url", true));
                return _result.Task;
            }

            var query = string.Join("&", parameters.Where(p => p.Key != UrlParameter).Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
            var start = new Uri(query.Length == 0 ? startUrl : startUrl + (startUrl.Contains("?") ? "&" : "?") + query);

            _authenticator = new AndroidOperatorBillingAuthenticator(start, endUrl) { AllowCancel = true };
            _authenticator.Completed += OnCompleted;
            _authenticator.Error += OnError;

            var activity = _topActivity.Activity;
            activity.StartActivity(_authenticator.GetUI(activity, typeof(Views.OperatorBillingView)));
            return _result.Task;
        }

        public void CancelProcess()
        {
            if (_authenticator != null)
            {
                _authenticator.OnCancelled();
            }
        }

        private void OnCompleted(object sender, AuthenticatorCompletedEventArgs e)
        {
            if (!e.IsAuthenticated)
            {
                _result.TrySetResult(new OperatorBillingResult(null, null, false, true));
                return;
            }

            string transactionId;
            string message;
            e.Account.Properties.TryGetValue(AndroidOperatorBillingAuthenticator.TransactionId, out transactionId);
            e.Account.Properties.TryGetValue(AndroidOperatorBillingAuthenticator.Message, out message);
            _result.TrySetResult(new OperatorBillingResult(transactionId, message));
        }

        private void OnError(object sender, AuthenticatorErrorEventArgs e)
        {
            Logger.Warning(this, "Operator billing failed: {0}", e.Message);
            _result.TrySetResult(new OperatorBillingResult(null, e.Message, true));
        }
    }
}
