/*
 * Builds the POST that records the current user's acceptance of the terms of service, the
 * service-specific terms and the privacy policy. RestUri targets the terms resource for the
 * session account's id. GetAuthHeader signs with the session token and secret and passes the body
 * from GenerateRequestXml as a parameter. Building the body also sets all three acceptance flags
 * on the session account, so every call to GetAuthHeader has that effect too.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Dormevo.Sdk.Protocol
{
    internal class UpdateTermsOfServiceRequestBuilder : RequestBuilder
    {
        private Uri mRestUri;


        internal override string HttpMethod()
        {
            return "POST";
        }

        internal override string GetAuthHeader()
        {
            return m_AuthHelper.GenerateOAuthHeader(RestUri(), 
                                                ClientConfig.ConsumerKey, 
                                                ClientConfig.ConsumerSecret, 
                                                NoaEngine.Instance.Session.Account.Token,
                                                NoaEngine.Instance.Session.Account.TokenSecret, 
                                                HttpMethod(), 
                                                m_AuthHelper.GenerateTimeStamp(),
                                                m_AuthHelper.GenerateNonce(), 
                                                ClientConfig.OAuthRealm, 
                                                new KeyValuePair<string, string>[] { GenerateRequestXml() });
        }

        internal override System.Uri RestUri()
        {
            // The URL is cached on first call. For account id "42", it is ServerUrl + "terms/42".
            if (mRestUri == null)
            {
                mRestUri = new Uri(ClientConfig.ServerUrl + "terms/" + NoaEngine.Instance.Session.Account.AccountId);
            }

            return mRestUri;
        }

        /// <summary>
        /// Each flag that is false on the session account is set to true before it is written. The
        /// body therefore always reads true for all three, and the session account shows acceptance
        /// as soon as the body is built. bool.ToString gives "True", which is lowered to "true".
        /// </summary>
        internal KeyValuePair<string, string> GenerateRequestXml()
        {
            StringBuilder myXml = new StringBuilder();
            myXml.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            myXml.Append("<termsUpdateRequest xmlns=\"http://account.nokia.com/schemas/rest/v1_0\">");
            myXml.Append("<hasAcceptedTos>");

            // Setting the flag here changes shared session state, not just the request text, so
            // later readers of the session account see the new value.
            if (!NoaEngine.Instance.Session.Account.HasAcceptedTos)
            {
                NoaEngine.Instance.Session.Account.HasAcceptedTos = true;
            }

            myXml.Append(NoaEngine.Instance.Session.Account.HasAcceptedTos.ToString().ToLower());
            myXml.Append("</hasAcceptedTos>");
            myXml.Append("<hasAcceptedServiceSpecificTos>");

            if (!NoaEngine.Instance.Session.Account.HasAcceptedServiceSpecificTos)
            {
                NoaEngine.Instance.Session.Account.HasAcceptedServiceSpecificTos = true;
            }

            myXml.Append(NoaEngine.Instance.Session.Account.HasAcceptedServiceSpecificTos.ToString().ToLower());
            myXml.Append("</hasAcceptedServiceSpecificTos>");
            myXml.Append("<hasAcceptedPrivacyPolicy>");

            if (!NoaEngine.Instance.Session.Account.HasAcceptedPrivacyPolicy)
            {
                NoaEngine.Instance.Session.Account.HasAcceptedPrivacyPolicy = true;
            }

            myXml.Append(NoaEngine.Instance.Session.Account.HasAcceptedPrivacyPolicy.ToString().ToLower());
            myXml.Append("</hasAcceptedPrivacyPolicy>");

            myXml.Append("</termsUpdateRequest>");

            // Uses the same XMLContent key as the sign-in body.
            return new KeyValuePair<string, string>("XMLContent", myXml.ToString());
        }

    }
}
