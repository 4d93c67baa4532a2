/*
 * Builds the PUT to tokens/{current token} that renews the session token. It is signed with that
 * token and its secret and carries no body, since null is passed where the other builders pass
 * their XML.
 */
using System;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
  class RefreshAccountRequestBuilder : RequestBuilder
  {
    private Uri mRestUri = null;

    internal override string HttpMethod()
    {
      return "PUT";
    }

    internal override string GetAuthHeader()
    {
      return m_AuthHelper.GenerateOAuthHeader(RestUri(),
      ClientConfig.ConsumerKey,
      ClientConfig.ConsumerSecret,
      NoaEngine.Instance.Session.Account.Token,
      NoaEngine.Instance.Session.Account.TokenSecret,
      this.HttpMethod(),
      m_AuthHelper.GenerateTimeStamp(),
      m_AuthHelper.GenerateNonce(),
      ClientConfig.OAuthRealm,
      null);

    }

    internal override Uri RestUri()
    {
      if (mRestUri == null)
      {
        // The current token is fixed into the cached URI on first use.
        mRestUri = new Uri(ClientConfig.ServerUrl + "tokens/" + NoaEngine.Instance.Session.Account.Token);
      }
      return mRestUri;
    }
  }
}
