/*
 * OAuth2Authenticator adapted to a subscription payment page. It loads the given authorize URL
 * exactly as passed in. When the redirect URL loads, it turns the redirect's query string into
 * either success or a named error, which AndroidSubscriptionBroker then handles.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Auth;

namespace GarvaTo.Droid
{
  public sealed class SubscriptionAuthenticator : OAuth2Authenticator
  {
    /// <summary>
    /// Kept so GetInitialUrlAsync can return it unchanged.
    /// </summary>
    private Uri _authorizeUrl;

    public string TransactionId { get; private set; }


    public SubscriptionAuthenticator(
                string clientId, 
                string scope, 
                Uri authorizeUrl,
                Uri redirectUrl, 
                GetUsernameAsyncFunc getUsernameCallback = null) 
      : base(clientId, scope, authorizeUrl, redirectUrl, getUsernameCallback)
    {
      _authorizeUrl = authorizeUrl;
    }

    public SubscriptionAuthenticator(
              string clientId, 
              string clientSecret, 
              string scope,
              Uri authorizeUrl,
              Uri redirectUrl,
              Uri accessTokenUrl,
              GetUsernameAsyncFunc getUsernameCallback = null)
      : base(clientId, clientSecret, scope, authorizeUrl, redirectUrl, accessTokenUrl, getUsernameCallback)
    {
      _authorizeUrl = authorizeUrl;
    }

    public override Task<Uri> GetInitialUrlAsync()
    {
      // Returns the authorize URL as given rather than a URL built by the base class.
      return Task.FromResult(_authorizeUrl);
    }

    protected override void OnRedirectPageLoaded(Uri url, 
                                                 IDictionary<string, string> query, 
                                                 IDictionary<string, string> fragment)
    {
      // A txnId key counts as success and stores the transaction id first. A cancel key reports
      // "cancel", which the broker maps to OnCancelled. Anything else reports "no_code", which
      // reaches the broker's OnError.
      if (query.ContainsKey("txnId"))
      {
        TransactionId = query["txnId"];
        OnRetrievedAccountProperties(query);
      }
      else if (query.ContainsKey("cancel"))
      {
        OnError("cancel");
      }
      else
      {
        OnError("no_code");
      }
    }
  }
}
