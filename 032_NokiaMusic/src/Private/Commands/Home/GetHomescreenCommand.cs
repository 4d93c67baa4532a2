using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Private.Types.Home;

namespace Nokia.Music.Private.Commands.Home
{
    /// <summary>
    /// Gets the user's home screen tiles; with a timestamp the service may answer only what
    /// changed since then (DateTime.MinValue asks for everything).
    /// </summary>
    internal sealed class GetHomescreenCommand : JsonMusicClientCommand<Response<HomeResponse>>
    {
        public HomeRequest Request { get; set; }

        internal override bool RequiresCountryCode
        {
            get { return false; }
        }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.Append(UserPath.Resolve("users/{user}/home/", this.UserId));
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            if (this.Request != null && this.Request.Timestamp.HasValue)
            {
                queryParams.Add(new KeyValuePair<string, string>("timestamp", this.Request.Timestamp.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            return queryParams;
        }

        internal override Response<HomeResponse> HandleRawResponse(Response<JObject> rawResponse)
        {
            return this.ItemResponseHandler(rawResponse, HomeResponse.FromJToken);
        }
    }
}
