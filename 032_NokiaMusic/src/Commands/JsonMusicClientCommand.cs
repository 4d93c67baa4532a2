using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Commands
{
    /// <summary>
    /// A command whose answer is a JSON object.
    /// </summary>
    public abstract class JsonMusicClientCommand<TResult> : MusicClientCommand<TResult> where TResult : Response
    {
        internal abstract TResult HandleRawResponse(Response<JObject> rawResponse);

        internal override async Task<TResult> ExecuteAsync(CancellationToken? cancellationToken)
        {
            var headers = await this.BuildRequestHeadersAsync().ConfigureAwait(false);
            var rawResponse = await this.RequestHandler.SendRequestAsync(
                this,
                this.ClientSettings,
                this.BuildQueryStringParams(),
                ParseJson,
                headers,
                cancellationToken).ConfigureAwait(false);
            return this.HandleRawResponse(rawResponse);
        }

        /// <summary>
        /// An empty body (204, HEAD) gives no object; anything else must be a JSON object.
        /// </summary>
        internal static JObject ParseJson(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw))
            {
                return null;
            }

            return JObject.Parse(raw);
        }
    }
}
