/*
 * Builds the DELETE request that ends the current session. Both the URL and the signature come
 * from the token held in NoaEngine.Instance.Session.Account, so a signed-in account must exist
 * when RestUri or GetAuthHeader is first called.
 */
using System;
using System.Collections.Generic;

using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Dormevo.Sdk.Protocol
{
    internal class SignOutRequestBuilder : RequestBuilder
    {
        private Uri mRestUri;

        internal override Uri RestUri()
        {
            // The URL is cached on first call, so a later change of session token does not change
            // this builder's URL. For token "t1", the URL is ServerUrl + "tokens/t1".
            if (mRestUri == null)
            {
                mRestUri = new Uri(ClientConfig.ServerUrl + "tokens/" + NoaEngine.Instance.Session.Account.Token);
            }
            return mRestUri;
        }

        internal KeyValuePair<string, string> RestMessageBody()
        {
            return new KeyValuePair<string, string>(string.Empty, string.Empty);
        }

        internal override string HttpMethod()
        {
            return "DELETE";
        }

        internal override string GetAuthHeader()
        {
           // Signed with the session token and secret, a fresh timestamp and nonce per call, and
           // no body parameters.
           return m_AuthHelper.GenerateOAuthHeader(RestUri(), 
                                                ClientConfig.ConsumerKey, 
                                                ClientConfig.ConsumerSecret,
                                                NoaEngine.Instance.Session.Account.Token,
                                                NoaEngine.Instance.Session.Account.TokenSecret, 
                                                HttpMethod(), 
                                                m_AuthHelper.GenerateTimeStamp(),
                                                m_AuthHelper.GenerateNonce(), 
                                                ClientConfig.OAuthRealm, 
                                                null);
        }
       
    }
}
