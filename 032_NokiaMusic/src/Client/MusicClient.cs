using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Internal.Request;
using Nokia.Music.Private.Internal;
using Nokia.Music.Private.Settings;
using Nokia.Music.Types;

namespace Nokia.Music
{
    /// <summary>
    /// The music service client: each call builds its command, sends it through the request
    /// handler and returns what the service answered, or the error, as a Response.
    /// </summary>
    public sealed partial class MusicClient : IMusicClient
    {
        private static int _requestTimeout = 30000;

        private readonly IMusicClientSettings _settings;
        private readonly IApiRequestHandler _requestHandler;
        private AuthToken _authToken;

        public MusicClient(IMusicClientSettings settings)
            : this(settings, CreateDefaultRequestHandler(settings))
        {
        }

        public MusicClient(IMusicClientSettings settings, IApiRequestHandler requestHandler)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (requestHandler == null)
            {
                throw new ArgumentNullException("requestHandler");
            }

            this._settings = settings;
            this._requestHandler = requestHandler;
        }

        /// <summary>
        /// How long, in milliseconds, a request may take before it counts as timed out; shared
        /// by every client in the process.
        /// </summary>
        public static int RequestTimeout
        {
            get { return _requestTimeout; }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("value", "The timeout must be positive");
                }

                _requestTimeout = value;
            }
        }

        internal IMusicClientSettings Settings
        {
            get { return this._settings; }
        }

        internal IApiRequestHandler RequestHandler
        {
            get { return this._requestHandler; }
        }

        private static IApiRequestHandler CreateDefaultRequestHandler(IMusicClientSettings settings)
        {
            var firstParty = settings as FirstPartyClientSettings;
            if (firstParty != null)
            {
                return new ApiRequestHandler(new ApiUriBuilderPrivate(firstParty), firstParty.UserAgent);
            }

            return new ApiRequestHandler(new ApiUriBuilder());
        }

        /// <summary>
        /// The signed-in user's credentials: the settings' provider for first-party clients, else
        /// the token set with SetAuthenticationToken; null when there are none.
        /// </summary>
        private OAuth2 CreateOAuth2()
        {
            var firstParty = this._settings as FirstPartyClientSettings;
            if (firstParty != null && firstParty.AuthHeaderProvider != null)
            {
                return new OAuth2(firstParty.AuthHeaderProvider);
            }

            return this._authToken == null ? null : new OAuth2(this._authToken);
        }

        /// <summary>
        /// Hands the command what it needs to run (settings, handler, credentials and user) and
        /// runs it.
        /// </summary>
        private async Task<TResult> RunAsync<TResult>(MusicClientCommand<TResult> command, CancellationToken? cancellationToken, Guid? requestId = null)
            where TResult : Response
        {
            this.Prepare(command, requestId);
            var oauth = command.OAuth2;
            if (oauth != null && command.UserId == null)
            {
                command.UserId = await oauth.GetUserIdAsync().ConfigureAwait(false);
            }

            return await command.ExecuteAsync(cancellationToken).ConfigureAwait(false);
        }

        private void Prepare(MusicClientCommand command, Guid? requestId = null)
        {
            command.ClientSettings = this._settings;
            command.RequestHandler = this._requestHandler;
            if (command.OAuth2 == null)
            {
                command.OAuth2 = this.CreateOAuth2();
            }

            if (requestId.HasValue && requestId.Value != Guid.Empty)
            {
                command.RequestId = requestId.Value;
            }
        }

        private Task<ListResponse<T>> ListAsync<T>(CatalogueListCommand<T> command, int startIndex, int itemsPerPage, CancellationToken? cancellationToken, Guid? requestId = null)
        {
            command.StartIndex = startIndex;
            command.ItemsPerPage = itemsPerPage;
            return this.RunAsync(command, cancellationToken, requestId);
        }

        private Task<Response<T>> ItemAsync<T>(string path, MusicClientCommand.JTokenConversionDelegate<T> converter, CancellationToken? cancellationToken)
        {
            return this.RunAsync(new CatalogueItemCommand<T>(path, converter), cancellationToken);
        }

        private static string Escape(string id, string name)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException(name, "An id must be supplied");
            }

            return Uri.EscapeDataString(id);
        }

        private static string Require(string id, string name)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException(name, "An id must be supplied");
            }

            return id;
        }

        private static string Id(MusicItem item, string name)
        {
            if (item == null)
            {
                throw new ArgumentNullException(name);
            }

            return item.Id;
        }

        private static string Id(Genre genre)
        {
            if (genre == null)
            {
                throw new ArgumentNullException("genre");
            }

            return genre.Id;
        }
    }
}
