using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;
using Nokia.Music.Private.Settings;
using Nokia.Music.Private.Views;

namespace Nokia.Music.Commands
{
    /// <summary>
    /// Asks for a view (a page of slots put together by the service) and fills the view object
    /// from the slots that come back.
    /// </summary>
    internal sealed class ViewCommand<TView> : JsonMusicClientCommand<Response<TView>> where TView : View
    {
        public TView View { get; set; }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.AppendFormat("views/{0}/", this.View.ViewPath);
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            var queryParams = this.View.CreateQueryParams() ?? new List<KeyValuePair<string, string>>();
            var firstParty = this.ClientSettings as FirstPartyClientSettings;
            if (firstParty != null && !string.IsNullOrEmpty(firstParty.ViewsPlatform))
            {
                queryParams.Add(new KeyValuePair<string, string>("platform", firstParty.ViewsPlatform));
            }

            return queryParams;
        }

        internal override Response<TView> HandleRawResponse(Response<JObject> rawResponse)
        {
            var response = this.ItemResponseHandler(rawResponse, (token, settings) => (TView)this.View.FromJToken(token, settings));
            if (response.Result != null)
            {
                response.Result.ServerUtcTime = rawResponse.ServerUtcTime;
            }

            return response;
        }
    }
}
