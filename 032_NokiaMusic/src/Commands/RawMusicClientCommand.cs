using System.Threading;
using System.Threading.Tasks;

namespace Nokia.Music.Commands
{
    /// <summary>
    /// A command that reads its answer as plain text.
    /// </summary>
    public abstract class RawMusicClientCommand<TResult> : MusicClientCommand<TResult> where TResult : Response
    {
        internal abstract TResult HandleRawResponse(Response<string> rawResponse);

        internal override async Task<TResult> ExecuteAsync(CancellationToken? cancellationToken)
        {
            var headers = await this.BuildRequestHeadersAsync().ConfigureAwait(false);
            var rawResponse = await this.RequestHandler.SendRequestAsync(
                this,
                this.ClientSettings,
                this.BuildQueryStringParams(),
                raw => raw ?? string.Empty,
                headers,
                cancellationToken).ConfigureAwait(false);
            return this.HandleRawResponse(rawResponse);
        }
    }
}
