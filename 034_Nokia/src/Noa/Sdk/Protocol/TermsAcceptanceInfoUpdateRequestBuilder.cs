/*
 * Builds the POST request that records terms acceptance for the signed-in session account. RestUri
 * derives the endpoint from the configured server URL and the account id, and caches it.
 * GenerateRequestXml builds the XML body, and GetAuthHeader signs the request with OAuth using
 * that body and the session's token pair. Building the body also writes true into all three
 * acceptance flags of the session account, so calling GetAuthHeader alone already changes session
 * state.
 */
using System.Text;
using System.Collections.Generic;
using System;

namespace Nokia.Noa.Sdk.Protocol
{
    internal class TermsAcceptanceInfoUpdateRequestBuilder : RequestBuilder
    {
        #region InstanceMethods
        internal override string HttpMethod()
        {
            return "POST";
        }
        internal override string GetAuthHeader()
        {
            // A fresh timestamp and nonce are generated on every call, so two calls give different
            // headers; the XML body is passed in so it takes part in signing.
            return m_AuthHelper.GenerateOAuthHeader(
                    this.RestUri(),
                    Utilities.ClientConfig.ConsumerKey,
                    Utilities.ClientConfig.ConsumerSecret,
                    Core.NoaEngine.Instance.Session.Account.Oauth10Token,
                    Core.NoaEngine.Instance.Session.Account.TokenSecret,
                    this.HttpMethod(), m_AuthHelper.GenerateTimeStamp(), m_AuthHelper.GenerateNonce(),
                    Utilities.ClientConfig.OAuthRealm,
                    GenerateRequestXml());
        }
        /// <summary>
        /// Filled on the first RestUri call and never rebuilt, so a later change of account id in
        /// the session does not change this instance's endpoint.
        /// </summary>
        private Uri restUri = null;
        internal override Uri   RestUri()
        {
            if (this.restUri == null)
            {
                // Plain string concatenation, so ServerUrl must end with a separator: a base
                // ending in "rest/" and account id "42" give "rest/terms/42".
                this.restUri = new Uri(Utilities.ClientConfig.ServerUrl + "terms/" + Core.NoaEngine.Instance.Session.Account.AccountId);            
            }
            return restUri;
        }

		internal KeyValuePair<string, string> GenerateRequestXml()
        {
            StringBuilder xmlContent = new StringBuilder();
            xmlContent.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            xmlContent.Append("<termsUpdateRequest xmlns=\"http://account.example/schemas/rest/v1_0\">");
            xmlContent.Append("<hasAcceptedTos>");
            // Each flag is forced to true before it is written, so every element always carries
            // true; bool.ToString gives "True", which is lowercased to the XML boolean form.
            if (!Core.NoaEngine.Instance.Session.Account.HasAcceptedTos)
                Core.NoaEngine.Instance.Session.Account.HasAcceptedTos = true;
            xmlContent.Append(Core.NoaEngine.Instance.Session.Account.HasAcceptedTos.ToString().ToLower());
            xmlContent.Append("</hasAcceptedTos>");

            xmlContent.Append("<hasAcceptedServiceSpecificTos>");
            if (!Core.NoaEngine.Instance.Session.Account.HasAcceptedServiceSpecificTos)
                Core.NoaEngine.Instance.Session.Account.HasAcceptedServiceSpecificTos = true;
            xmlContent.Append(Core.NoaEngine.Instance.Session.Account.HasAcceptedServiceSpecificTos.ToString().ToLower());
            xmlContent.Append("</hasAcceptedServiceSpecificTos>");

            xmlContent.Append("<hasAcceptedPrivacyPolicy>");
            if (!Core.NoaEngine.Instance.Session.Account.HasAcceptedPrivacyPolicy)
                Core.NoaEngine.Instance.Session.Account.HasAcceptedPrivacyPolicy = true;
            xmlContent.Append(Core.NoaEngine.Instance.Session.Account.HasAcceptedPrivacyPolicy.ToString().ToLower());
            xmlContent.Append("</hasAcceptedPrivacyPolicy>");
            xmlContent.Append("</termsUpdateRequest>");
            // The key labels the payload for the caller; the value is the whole document.
            return new KeyValuePair<string,string>("XMLContent",xmlContent.ToString());
        }
        #endregion
    }
}
