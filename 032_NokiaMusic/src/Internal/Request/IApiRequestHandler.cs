using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music.Commands;

namespace Nokia.Music.Internal.Request
{
    public interface IApiRequestHandler
    {
        /// <summary>
        /// Provides access to an object which is responsible for constructing an Api Uri based on
        /// a passed command and query parameters.
        /// </summary>
        IApiUriBuilder UriBuilder { get; }

        DateTime ServerTimeUtc { get; }

        /// <summary>
        /// cancellationToken is nullable, so callers may pass null instead of a token.
        /// rawDataHandler turns the raw response text into T, and each call gets its own headers.
        /// </summary>
        Task<Response<T>> SendRequestAsync<T>(MusicClientCommand command,
                                              IMusicClientSettings settings,
                                              List<KeyValuePair<string, string>> queryParams,
                                              Func<string, T> rawDataHandler,
                                              Dictionary<string, string> requestHeaders,
                                              CancellationToken? cancellationToken);
    }
}
