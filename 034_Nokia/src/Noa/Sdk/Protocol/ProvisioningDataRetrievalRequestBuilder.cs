/*
 * Builds the GET request, sent without an auth header value, that fetches provisioning data for a
 * mobile country code. The query string is assembled from the constructor values on the first
 * RestUri call. The bundle parameter joins the current screen resolution with a "_light" or
 * "_dark" suffix chosen by isLightTheme.
 */
using System;
using System.Collections.Generic;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Protocol
{
    internal class ProvisioningDataRetrievalRequestBuilder : RequestBuilder
    {
        private readonly string clientVersion;
        private readonly string dataVersion;
        private readonly string languages;
        private readonly string mcc;
		private Uri restUri;
		private readonly string bundle;
        ResolutionHelper resHelper;

		internal ProvisioningDataRetrievalRequestBuilder(string mcc, string dataVersion, string clientVersion = null, string languages=null, bool isLightTheme=false)
        {
			this.mcc = mcc;
			this.clientVersion = clientVersion;
			this.dataVersion = dataVersion;
			this.languages = languages;
            if (resHelper == null)
            {
                resHelper = new ResolutionHelper();
            }

			// The theme only picks the suffix: a resolution value R gives "R_light" when
			// isLightTheme is true and "R_dark" otherwise.
			if (isLightTheme)
            {
                bundle = string.Format(resHelper.CurrentResolution+"_light");
            }
            else
            {
				bundle = string.Format(resHelper.CurrentResolution+"_dark");
            }
        }

        internal override Uri RestUri()
        {
            // The URI is built once and cached. dataVersion must be non-empty, while languages and
            // clientVersion are added only when present. For mcc "244" and dataVersion "3" with
            // neither optional value, the query becomes "mcc=244&dataVersion=3&bundle=" followed
            // by the bundle.
            if (null == restUri)
            {
				if(string.IsNullOrEmpty(dataVersion))
				{
					throw new ArgumentNullException("Data version cannot be null.");
				}

                string restUrl = Constants.ProvisioningServerUrl + "federation/prov/provisioning?";
				restUrl += "mcc=" + mcc;
				restUrl += "&dataVersion=" + dataVersion;

				if(!string.IsNullOrEmpty(languages))
				{
					restUrl += "&languages="+languages;
				}

				if(!string.IsNullOrEmpty(clientVersion))
				{
					restUrl += "&clientVersion=" + clientVersion;
				}

				restUrl += "&bundle="+bundle;
                restUri = new Uri(restUrl);
            }
            return restUri;
        }

        internal KeyValuePair<string, string> RestMessageBody()
        {
         
            return new KeyValuePair<String, String>(string.Empty, string.Empty);
        }

        internal override string HttpMethod()
        {
            return "GET";
        }

        internal override String GetAuthHeader()
        {
            return string.Empty;
        }
    }
}
