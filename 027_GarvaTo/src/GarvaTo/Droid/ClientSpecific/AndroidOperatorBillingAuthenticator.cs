/*
 * Runs operator billing through a browser-based redirect flow and decides the outcome from the
 * query string of the redirect page.
 */
using System;
using System.Collections.Generic;
using GarvaTo.Features.Utilities.Logging;
using Xamarin.Auth;

namespace GarvaTo.Droid.ClientSpecific
{
    public class AndroidOperatorBillingAuthenticator : WebRedirectAuthenticator
    {
        public const string TransactionId = "txnId";
        public const string Message = "status";

        public AndroidOperatorBillingAuthenticator(Uri startUrl, Uri endUrl)
        : base(startUrl, endUrl)
        {
        }

        protected override void OnRedirectPageLoaded(Uri url, IDictionary<string, string> query, IDictionary<string, string> fragment)
        {
            Logger.Debug(this, "OnRedirectPageLoaded redirect url is {0}", url);

            string txnId;
            // A txnId parameter means success and the whole query is passed on as the result;
            // otherwise a cancel key means the user cancelled, and anything else is reported as an
            // error.
            if (query.TryGetValue(TransactionId, out txnId))
            {
                Logger.Debug(this, "Succeded TransactionId is {0}", txnId);
                OnSucceeded(string.Empty, query);
            }
            else if (query.ContainsKey("cancel"))
            {
                OnCancelled();
            }
            else
            {
                OnError("extract status");
            }
        }
    }
}
