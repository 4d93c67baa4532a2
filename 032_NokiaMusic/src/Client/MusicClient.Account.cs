using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Commands.Account;
using Nokia.Music.Private.Commands.Acquire;
using Nokia.Music.Private.Commands.Advertising;
using Nokia.Music.Private.Commands.Custom;
using Nokia.Music.Private.Commands.Inbox;
using Nokia.Music.Private.Commands.Relationships;
using Nokia.Music.Private.Commands.Subscriptions;
using Nokia.Music.Private.Commands.UserCollections;
using Nokia.Music.Private.Settings;
using Nokia.Music.Private.Types;
using Nokia.Music.Private.Types.AnonAccount;
using Nokia.Music.Private.Types.Gamification;
using Nokia.Music.Private.Types.Lyrics;
using Nokia.Music.Private.Types.Update;
using Nokia.Music.Private.Views;
using Nokia.Music.Types;
using Gamification = Nokia.Music.Private.Commands.Gamifcation;

namespace Nokia.Music
{
    /// <summary>
    /// Sign-in, the signed-in user's data and the first-party services.
    /// </summary>
    public sealed partial class MusicClient
    {
        private FirstPartyClientSettings FirstParty
        {
            get { return this._settings as FirstPartyClientSettings; }
        }

        public Uri GetAuthenticationUri(Scope scopes)
        {
            if (scopes == Scope.None)
            {
                throw new ArgumentOutOfRangeException("scopes", "At least one scope must be asked for");
            }

            var command = new UserActionCommand<object>(HttpMethod.Get, "authorize/", null);
            command.QueryParams.Add(new KeyValuePair<string, string>("response_type", "code"));
            command.QueryParams.Add(new KeyValuePair<string, string>("scope", scopes.AsStringParam()));
            this.Prepare(command);
            return this._requestHandler.UriBuilder.BuildUri(command, this._settings, command.QueryParams);
        }

        /// <summary>
        /// Exchanges an authorisation code for the user's token and keeps it for later calls;
        /// null when the service refused.
        /// </summary>
        public async Task<AuthToken> GetAuthenticationTokenAsync(string clientSecret, string authCode, CancellationToken? cancellationToken = null)
        {
            var command = new GetAuthTokenCommand { ClientId = this._settings.ClientId, ClientSecret = clientSecret, AuthorizationCode = authCode };
            return await this.KeepTokenAsync(command, cancellationToken).ConfigureAwait(false);
        }

        public void SetAuthenticationToken(AuthToken authToken)
        {
            this._authToken = authToken;
        }

        /// <summary>
        /// Renews the token held by this client; null when the service refused.
        /// </summary>
        public async Task<AuthToken> RefreshAuthenticationTokenAsync(string clientSecret, CancellationToken? cancellationToken = null)
        {
            if (this._authToken == null || string.IsNullOrEmpty(this._authToken.RefreshToken))
            {
                throw new ApiCredentialsRequiredException("There is no token to refresh");
            }

            var command = new GetAuthTokenCommand { ClientId = this._settings.ClientId, ClientSecret = clientSecret, RefreshToken = this._authToken.RefreshToken };
            return await this.KeepTokenAsync(command, cancellationToken).ConfigureAwait(false);
        }

        private async Task<AuthToken> KeepTokenAsync(GetAuthTokenCommand command, CancellationToken? cancellationToken)
        {
            this.Prepare(command);
            command.OAuth2 = null;
            var response = await command.ExecuteAsync(cancellationToken).ConfigureAwait(false);
            if (!response.Succeeded || response.Result == null)
            {
                return null;
            }

            this._authToken = AuthToken.FromTokenResponse(response.Result);
            return this._authToken;
        }

        public Task<Response<TokenResponse>> GetTokenFromAuthorisationCodeAsync(string authCode, string clientId, string clientSecret, string refreshToken = null, CancellationToken? cancellationToken = null)
        {
            var command = new GetAuthTokenCommand { AuthorizationCode = authCode, ClientId = clientId, ClientSecret = clientSecret, RefreshToken = refreshToken };
            this.Prepare(command);
            command.OAuth2 = null;
            return command.ExecuteAsync(cancellationToken);
        }

        public Task<Response<TokenResponse>> GetAnonAccountAsync(Scope scopes, AnonUserRequestParameters parameters, bool? allowPostMergeUsage = null, bool ignoreScopesForRefresh = false, CancellationToken? cancellationToken = null)
        {
            var firstParty = this.FirstParty;
            var command = new GetAnonAccountCommand
            {
                ConsumerKey = firstParty == null ? this._settings.ClientId : firstParty.ConsumerKey,
                Parameters = parameters,
                Scopes = scopes,
                AllowPostMergeUsage = allowPostMergeUsage,
                IgnoreScopesForRefresh = ignoreScopesForRefresh,
                RefreshToken = parameters == null ? null : parameters.RefreshToken
            };
            this.Prepare(command);
            return command.ExecuteAsync(cancellationToken);
        }

        public async Task<TRequest> ExecuteCustomAsync<TRequest>(TRequest command, CancellationToken? cancellationToken = null) where TRequest : ExternalRequestBase
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            var custom = new CustomCommand<TRequest> { ExternalRequest = command };
            this.Prepare(custom);
            if (!command.IsOAuth2)
            {
                custom.OAuth2 = null;
            }

            return await custom.ExecuteAsync(cancellationToken).ConfigureAwait(false);
        }

        public Task<ListResponse<UserEvent>> GetUserPlayHistoryAsync(UserEventAction? action = null, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null)
        {
            var command = new CatalogueListCommand<UserEvent>("users/{user}/history/", UserEvent.FromJTokenPrivate);
            if (action != null)
            {
                command.QueryParams.Add(new KeyValuePair<string, string>("action", action.Value.ToString().ToLowerInvariant()));
            }

            return this.ListAsync(command, startIndex, itemsPerPage, cancellationToken);
        }

        public Task<ListResponse<Artist>> GetUserTopArtistsAsync(DateTime? startDate = null, DateTime? endDate = null, int itemsPerPage = 3, CancellationToken? cancellationToken = null)
        {
            var command = new CatalogueListCommand<Artist>("users/{user}/creators/top/", Artist.FromJToken) { UsePaging = false };
            AddDate(command.QueryParams, "startdate", startDate);
            AddDate(command.QueryParams, "enddate", endDate);
            command.QueryParams.Add(new KeyValuePair<string, string>(MusicClientCommand.PagingItemsPerPage, itemsPerPage.ToString(CultureInfo.InvariantCulture)));
            return this.RunAsync(command, cancellationToken);
        }

        public Task<ListResponse<Mix>> GetUserRecentMixesAsync(int itemsPerPage = 3, CancellationToken? cancellationToken = null)
        {
            var command = new CatalogueListCommand<Mix>("users/{user}/mixes/recent/", Mix.FromJToken) { UsePaging = false };
            command.QueryParams.Add(new KeyValuePair<string, string>(MusicClientCommand.PagingItemsPerPage, itemsPerPage.ToString(CultureInfo.InvariantCulture)));
            return this.RunAsync(command, cancellationToken);
        }

        private static void AddDate(List<KeyValuePair<string, string>> queryParams, string name, DateTime? date)
        {
            if (date != null)
            {
                queryParams.Add(new KeyValuePair<string, string>(name, date.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)));
            }
        }

        public Task<ListResponse<ClientVersion>> GetClientVersionsAsync(string currentVersion, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GetClientVersionsCommand { CurrentVersion = currentVersion, Language = this._settings.Language }, cancellationToken);
        }

        public Task<Response<LyricsResponse>> GetLyricsAsync(string title, string artist, int? duration, string entityId, bool isSignedIn, Guid? requestId = null, CancellationToken? cancellationToken = null)
        {
            var command = new GetLyricsCommand { Title = title, Artist = artist, Duration = duration, EntityId = entityId, IsSignedIn = isSignedIn };
            return this.RunAsync(command, cancellationToken, requestId);
        }

        public Task<Response<UserProduct>> GetUserProductAsync(string productId, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GetUserProductCommand { Id = productId }, cancellationToken);
        }

        public Task<ListResponse<UserProduct>> GetUserProductsAsync(int? maxItems = null, int? startIndex = null, string[] categories = null, string usageType = null, string orderBy = null, string sortOrder = null, Guid? requestId = null, CancellationToken? cancellationToken = null)
        {
            var command = new CatalogueListCommand<UserProduct>("users/{user}/products/", UserProduct.FromJToken) { UsePaging = false };
            var queryParams = command.QueryParams;
            if (maxItems != null)
            {
                queryParams.Add(new KeyValuePair<string, string>(MusicClientCommand.ParamMaxItems, maxItems.Value.ToString(CultureInfo.InvariantCulture)));
            }

            if (startIndex != null)
            {
                queryParams.Add(new KeyValuePair<string, string>(MusicClientCommand.PagingStartIndex, startIndex.Value.ToString(CultureInfo.InvariantCulture)));
            }

            if (categories != null)
            {
                queryParams.AddRange(categories.Where(c => !string.IsNullOrEmpty(c)).Select(c => new KeyValuePair<string, string>(MusicClientCommand.ParamCategory, c)));
            }

            if (usageType != null)
            {
                queryParams.Add(new KeyValuePair<string, string>("usagetype", usageType));
            }

            if (orderBy != null)
            {
                queryParams.Add(new KeyValuePair<string, string>(MusicClientCommand.ParamOrderBy, orderBy));
            }

            if (sortOrder != null)
            {
                queryParams.Add(new KeyValuePair<string, string>(MusicClientCommand.ParamSortOrder, sortOrder));
            }

            return this.RunAsync(command, cancellationToken, requestId);
        }

        public Task<ListResponse<Private.Types.Gigs.Gig>> GetGigsAsync(double latitude, double longitude, string searchQuery = null, int maxItems = 100, bool filterByLocation = false, DateTime? startDate = null, DateTime? endDate = null, CancellationToken? cancellationToken = null)
        {
            return this.GigsAsync(new GetGigsCommand { SearchQuery = searchQuery, FilterByLocation = filterByLocation }, latitude, longitude, maxItems, startDate, endDate, cancellationToken);
        }

        public Task<ListResponse<Private.Types.Gigs.Gig>> GetGigsByArtistAsync(double latitude, double longitude, string artistId, int maxItems = 100, bool filterByLocation = false, DateTime? startDate = null, DateTime? endDate = null, CancellationToken? cancellationToken = null)
        {
            return this.GigsAsync(new GetGigsCommand { ArtistId = Require(artistId, "artistId"), FilterByLocation = filterByLocation }, latitude, longitude, maxItems, startDate, endDate, cancellationToken);
        }

        public Task<ListResponse<Private.Types.Gigs.Gig>> GetGigsByArtistNameAsync(double latitude, double longitude, string artistName, int maxItems = 100, bool filterByLocation = false, DateTime? startDate = null, DateTime? endDate = null, CancellationToken? cancellationToken = null)
        {
            return this.GigsAsync(new GetGigsCommand { ArtistName = Require(artistName, "artistName"), FilterByLocation = filterByLocation }, latitude, longitude, maxItems, startDate, endDate, cancellationToken);
        }

        public Task<ListResponse<Private.Types.Gigs.Gig>> GetGigsByVenueAsync(double latitude, double longitude, string venueId, int maxItems = 100, DateTime? startDate = null, DateTime? endDate = null, CancellationToken? cancellationToken = null)
        {
            return this.GigsAsync(new GetGigsCommand { VenueId = Require(venueId, "venueId") }, latitude, longitude, maxItems, startDate, endDate, cancellationToken);
        }

        private Task<ListResponse<Private.Types.Gigs.Gig>> GigsAsync(GetGigsCommand command, double latitude, double longitude, int maxItems, DateTime? startDate, DateTime? endDate, CancellationToken? cancellationToken)
        {
            command.Location = new Location(latitude, longitude);
            command.TotalCount = maxItems;
            command.StartDate = startDate;
            command.EndDate = endDate;
            return this.RunAsync(command, cancellationToken);
        }

        public Task<Response<Private.Types.Gigs.Gig>> GetGigByIdAsync(string gigId, double latitude = 0d, double longitude = 0d, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GetSpecificGigCommand { GigId = Require(gigId, "gigId"), Location = new Location(latitude, longitude) }, cancellationToken);
        }

        public Task<Response<TView>> GetViewAsync<TView>(TView view, Guid? requestId = null, CancellationToken? cancellationToken = null) where TView : View, new()
        {
            return this.RunAsync(new ViewCommand<TView> { View = view ?? new TView() }, cancellationToken, requestId);
        }

        public Task<Response<UserHomeView>> GetUserHomeViewAsync(UserHomeView view, Guid? requestId = null, CancellationToken? cancellationToken = null)
        {
            return this.GetViewAsync(view, requestId, cancellationToken);
        }

        public Task<Response<HomeView>> GetHomeViewAsync(HomeView view, Guid? requestId = null, CancellationToken? cancellationToken = null)
        {
            return this.GetViewAsync(view, requestId, cancellationToken);
        }

        public Task<Response<GarvaToView>> GetGarvaToViewAsync(GarvaToView garvaToView, CancellationToken? cancellationToken = null)
        {
            return this.GetViewAsync(garvaToView, null, cancellationToken);
        }

        public Task<Response<UserMixesView>> GetUserMixesAsync(CancellationToken? cancellationToken = null)
        {
            return this.GetViewAsync(new UserMixesView(), null, cancellationToken);
        }

        public Task<Response> AddUserHistoryAsync(IEnumerable<UserEvent> userHistories, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new AddUserHistoryCommand { UserHistories = userHistories }, cancellationToken);
        }

        public Task<Response<bool>> LogUserSessionAsync(DeviceType deviceType, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new LogUserSessionCommand { DeviceType = deviceType }, cancellationToken);
        }

        public Task<Response<Mix>> CreateArtistRadioStationAsync(List<string> artistNames, int maxItems, List<SoundQuality> soundQuality, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new CreateArtistRadioStationCommand { ArtistNames = artistNames, ItemsPerPage = maxItems, SoundQuality = soundQuality }, cancellationToken);
        }

        public Task<Response<Mix>> GetRadioStationAsync(string mixId, int maxItems, int startIndex = 0, List<SoundQuality> soundQuality = null, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GetRadioStationCommand { MixId = mixId, ItemsPerPage = maxItems, StartIndex = startIndex, SoundQuality = soundQuality }, cancellationToken);
        }

        /// <summary>
        /// Whether the user has played enough for a mix made from their own taste.
        /// </summary>
        public Task<Response<bool>> CanUsePlayme(CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new UserActionCommand<bool>(HttpMethod.Get, "users/{user}/playme/", (token, settings) => token.Value<bool?>("canuse") ?? false), cancellationToken);
        }

        public Task<ListResponse<Private.Types.Relationships.Relationship>> GetUserRelationshipsAsync(List<Private.Types.Relationships.RelationshipTypes> filterRelationships, int pageSize, int startIndex = 0, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GetUserRelationshipsCommand { FilterRelationships = filterRelationships, ItemsPerPage = pageSize, StartIndex = startIndex }, cancellationToken);
        }

        public Task<Response<Private.Types.Relationships.RelationshipResponse>> AddRelationshipAsync(Private.Types.Relationships.RelationshipTypes relationshipType, string entityId, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new UserRelationshipCommand { Add = true, RelationshipType = relationshipType, EntityId = Require(entityId, "entityId") }, cancellationToken);
        }

        public Task<Response<Private.Types.Relationships.RelationshipResponse>> AddRelationshipForNameAsync(Private.Types.Relationships.RelationshipTypes relationshipType, string artistName, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new UserRelationshipCommand { Add = true, RelationshipType = relationshipType, ArtistName = Require(artistName, "artistName") }, cancellationToken);
        }

        public Task<Response<bool>> LikeArtistsAsync(List<string> artistIds, CancellationToken? cancellationToken = null)
        {
            if (artistIds == null || artistIds.Count == 0)
            {
                throw new ArgumentNullException("artistIds", "At least one artist must be supplied");
            }

            var command = new UserActionCommand<bool>(HttpMethod.Put, "users/{user}/relationships/favourite/", null) { EmptyResult = true };
            command.Body = new JObject { { "items", new JArray(artistIds.Select(id => new JObject { { "id", id } })) } };
            return this.RunAsync(command, cancellationToken);
        }

        public Task<Response<Private.Types.Relationships.RelationshipStatus>> CheckRelationshipExistsAsync(Private.Types.Relationships.RelationshipTypes relationshipType, string entityId, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new CheckRelationshipCommand { RelationshipType = relationshipType, EntityId = Require(entityId, "entityId") }, cancellationToken);
        }

        public Task<Response<Private.Types.Relationships.RelationshipStatus>> CheckRelationshipExistsForNameAsync(Private.Types.Relationships.RelationshipTypes relationshipType, string artistName, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new CheckRelationshipCommand { RelationshipType = relationshipType, ArtistName = Require(artistName, "artistName") }, cancellationToken);
        }

        public Task<Response<bool>> DeleteRelationshipAsync(Private.Types.Relationships.RelationshipTypes relationshipType, string entityId, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new DeleteRelationshipCommand { RelationshipType = relationshipType, EntityId = Require(entityId, "entityId") }, cancellationToken);
        }

        public Task<Response<Private.Types.Relationships.RelationshipResponse>> GetUserRelationshipAsync(Private.Types.Relationships.RelationshipTypes relationshipType, string entityId, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new UserRelationshipCommand { RelationshipType = relationshipType, EntityId = Require(entityId, "entityId") }, cancellationToken);
        }

        public Task<Response<Private.Types.Relationships.RelationshipResponse>> GetUserRelationshipForNameAsync(Private.Types.Relationships.RelationshipTypes relationshipType, string artistName, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new UserRelationshipCommand { RelationshipType = relationshipType, ArtistName = Require(artistName, "artistName") }, cancellationToken);
        }

        public Task<Response<Private.Types.Account.SubscriptionResponse>> GetUserSubscriptionsAsync(string deviceId = null, bool allTerritories = false, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GetUserSubscriptionsCommand { DeviceId = deviceId, AllTerritories = allTerritories }, cancellationToken);
        }

        public Task<Response<Private.Types.Account.AcquireSubscriptionResponse>> AcquireSubscriptionAsync(string offeringId, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new AcquireSubscriptionCommand { OfferingId = offeringId }, cancellationToken);
        }

        public Task<Response<Private.Types.Account.AcquireSubscriptionResponse>> AcquireSubscriptionByDeviceAsync(string deviceId, int currentSubscriptionLength = 0, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new AcquireSubscriptionByDeviceCommand { DeviceId = deviceId, CurrentSubscriptionLength = currentSubscriptionLength }, cancellationToken);
        }

        public Task<Response<string>> CancelSubscriptionAsync(string subscriptionId, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new CancelUserSubscriptionCommand { SubscriptionId = subscriptionId }, cancellationToken);
        }

        public Task<Response<bool>> GetTransactionStatusAsync(string transactionId, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GetTransactionStatusCommand { TransactionId = transactionId }, cancellationToken);
        }

        public Task<Response<Private.Types.Account.PremiumOfferings>> GetSubscriptionOfferingsAsync(string mnc, string mcc, Private.Types.Account.SubscriptionType offeringType, bool freeTrialsOnly, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GetSubscriptionOfferingsCommand { Mnc = mnc, Mcc = mcc, Type = offeringType, FreeTrialsOnly = freeTrialsOnly }, cancellationToken);
        }

        public Task<Response<Private.Types.Account.AcquireSubscriptionUrl>> AcquireSubscriptionUrlAsync(string offeringId, Platform platform, string mnc, CancellationToken? cancellationToken = null)
        {
            var command = new UserActionCommand<Private.Types.Account.AcquireSubscriptionUrl>(
                HttpMethod.Get,
                "users/{user}/subscriptions/offerings/" + Escape(offeringId, "offeringId") + "/url/",
                Private.Types.Account.AcquireSubscriptionUrl.FromJToken);
            command.QueryParams.Add(new KeyValuePair<string, string>("platform", platform.ToString().ToLowerInvariant()));
            if (!string.IsNullOrEmpty(mnc))
            {
                command.QueryParams.Add(new KeyValuePair<string, string>("mnc", mnc));
            }

            return this.RunAsync(command, cancellationToken);
        }

        public Task<Response<Private.Types.Account.Profile>> GetMyProfileAsync(CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GetMyProfileCommand(), cancellationToken);
        }

        public Task<Response> MarkInboxSeenAsync(CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new MarkInboxSeenCommand(), cancellationToken);
        }

        public Task<Response> RegisterForPushNotificationsAsync(string imei, Uri notificationUrl, string clientVersion, CancellationToken? cancellationToken = null)
        {
            var firstParty = this.FirstParty;
            var command = new RegisterForPushNotificationsCommand
            {
                Imei = imei,
                NotificationToken = notificationUrl,
                ClientVersion = clientVersion,
                AppId = this._settings.ClientId,
                ClientType = firstParty == null ? NotificationClientType.WindowsPhone8 : firstParty.NotificationClientType
            };
            return this.RunAsync(command, cancellationToken);
        }

        public Task<ListResponse<Private.Types.Inbox.InboxMessage>> GetInboxMessagesAsync(int pageSize, int startIndex = 0, bool? readMessagesOnly = null, DateTime? startDate = null, DateTime? endDate = null, CancellationToken? cancellationToken = null)
        {
            var command = new CatalogueListCommand<Private.Types.Inbox.InboxMessage>("users/{user}/inbox/", Private.Types.Inbox.MessageFactory.ParseJToken);
            if (readMessagesOnly != null)
            {
                command.QueryParams.Add(new KeyValuePair<string, string>("read", readMessagesOnly.Value ? "true" : "false"));
            }

            AddDate(command.QueryParams, "startdate", startDate);
            AddDate(command.QueryParams, "enddate", endDate);
            return this.ListAsync(command, startIndex, pageSize, cancellationToken);
        }

        public Task<Response<int>> GetInboxUnreadCountAsync(CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new UserActionCommand<int>(HttpMethod.Get, "users/{user}/inbox/unread/", (token, settings) => token.Value<int?>("unread") ?? 0), cancellationToken);
        }

        public Task<Response<Private.Types.Radio.PlaySessionResponse>> StartPlaySessionAsync(int pageSize, SeedCollection seeds = null, SoundQuality? soundQuality = null, bool? isOffline = null, string provider = null, CancellationToken? cancellationToken = null)
        {
            var command = new PlaySessionCommand<Private.Types.Radio.PlaySessionResponse>(PlaySessionParser, false)
            {
                ItemsPerPage = pageSize, Seeds = seeds, SoundQuality = soundQuality, IsOffline = isOffline, Provider = provider
            };
            return this.RunAsync(command, cancellationToken);
        }

        public Task<Response<Private.Types.Radio.PlaySessionResponse>> StartPlaySessionAsync(int pageSize, string shareId, SoundQuality? soundQuality = null, bool? isOffline = null, CancellationToken? cancellationToken = null)
        {
            var command = new PlaySessionCommand<Private.Types.Radio.PlaySessionResponse>(PlaySessionParser, false)
            {
                ItemsPerPage = pageSize, ShareId = Require(shareId, "shareId"), SoundQuality = soundQuality, IsOffline = isOffline
            };
            return this.RunAsync(command, cancellationToken);
        }

        public Task<Response<Private.Types.Radio.PlaySessionResponse>> GetPlaySessionStateAsync(string sessionId, int pageSize, int step, SoundQuality? soundQuality = null, CancellationToken? cancellationToken = null)
        {
            var command = new PlaySessionCommand<Private.Types.Radio.PlaySessionResponse>(PlaySessionParser, false)
            {
                SessionId = Require(sessionId, "sessionId"), ItemsPerPage = pageSize, Step = step, SoundQuality = soundQuality
            };
            return this.RunAsync(command, cancellationToken);
        }

        public Task<Response<Private.Types.Radio.AdsPlaySessionResponse>> StartAdsPlaySessionAsync(int pageSize, SeedCollection seeds = null, Private.Types.Advertising.AdParams advertParams = null, SoundQuality? soundQuality = null, bool? isOffline = null, string provider = null, CancellationToken? cancellationToken = null)
        {
            var command = new PlaySessionCommand<Private.Types.Radio.AdsPlaySessionResponse>(AdsPlaySessionParser, true)
            {
                ItemsPerPage = pageSize, Seeds = seeds, AdvertParams = advertParams, SoundQuality = soundQuality, IsOffline = isOffline, Provider = provider
            };
            return this.RunAsync(command, cancellationToken);
        }

        public Task<Response<Private.Types.Radio.AdsPlaySessionResponse>> StartAdsPlaySessionAsync(int pageSize, string shareId, SoundQuality? soundQuality = null, bool? isOffline = null, CancellationToken? cancellationToken = null)
        {
            var command = new PlaySessionCommand<Private.Types.Radio.AdsPlaySessionResponse>(AdsPlaySessionParser, true)
            {
                ItemsPerPage = pageSize, ShareId = Require(shareId, "shareId"), SoundQuality = soundQuality, IsOffline = isOffline
            };
            return this.RunAsync(command, cancellationToken);
        }

        public Task<Response<Private.Types.Radio.AdsPlaySessionResponse>> GetAdsPlaySessionStateAsync(string sessionId, int pageSize, int step, SoundQuality? soundQuality = null, CancellationToken? cancellationToken = null)
        {
            var command = new PlaySessionCommand<Private.Types.Radio.AdsPlaySessionResponse>(AdsPlaySessionParser, true)
            {
                SessionId = Require(sessionId, "sessionId"), ItemsPerPage = pageSize, Step = step, SoundQuality = soundQuality
            };
            return this.RunAsync(command, cancellationToken);
        }

        private static Private.Types.Radio.PlaySessionResponse PlaySessionParser(JObject json, Nokia.Music.Internal.IMusicClientSettings settings)
        {
            return Private.Types.Radio.PlaySessionResponse.FromJToken(json, settings);
        }

        private static Private.Types.Radio.AdsPlaySessionResponse AdsPlaySessionParser(JObject json, Nokia.Music.Internal.IMusicClientSettings settings)
        {
            return Private.Types.Radio.AdsPlaySessionResponse.FromJToken(json, settings);
        }

        public Task<Response<Private.Types.Sharing.GetSharingLinkResponse>> GetSharingLinkAsync(SeedCollection seeds, string productId, string clientDevKey = null, string clientDevValue = null, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GetSharingLinkCommand { Seeds = seeds, ProductId = productId, ClientDevKey = clientDevKey, ClientDevValue = clientDevValue }, cancellationToken);
        }

        public Task<ListResponse<IBadge>> GetBadgesAsync(CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new Gamification.GetBadgesCommand(), cancellationToken);
        }

        public Task<Response<IGamificationProfile>> GetProfileAsync(CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new Gamification.GetProfileCommand(), cancellationToken);
        }

        public Task<Response<IGamificationProfile>> FindProfileAsync(string name, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new Gamification.FindProfileCommand { Name = name }, cancellationToken);
        }

        public Task<ListResponse<IGamificationProfile>> GetLeaderboardCommand(LeaderboardType leaderboardType, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new Gamification.GetLeaderboardCommand { LeaderboardType = leaderboardType }, cancellationToken);
        }

        public Task<ListResponse<IGamificationProfile>> AddFavouriteUserCommand(string userIdHash, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new Gamification.AddFavouriteUserCommand { FavouriteUserHash = userIdHash }, cancellationToken);
        }

        public Task<ListResponse<IGamificationProfile>> DeleteFavouriteUserCommand(string userIdHash, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new Gamification.DeleteFavouriteUserCommand { FavouriteUserHash = userIdHash }, cancellationToken);
        }

        public Task<ListResponse<IGamificationProfile>> GetFavouriteUsersCommand(CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new Gamification.GetFavouriteUsersCommand(), cancellationToken);
        }

        public Task<Response<IGamificationProfile>> SetProfileAsync(IGamificationProfile gamificationProfile, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new Gamification.SetProfileCommand { GamificationProfile = gamificationProfile }, cancellationToken);
        }

        public async Task<Response> UpdateUserPreferenceAsync<TValue>(string group, string name, TValue value, CancellationToken? cancellationToken = null)
        {
            var command = new UserActionCommand<object>(
                HttpMethod.Put,
                "users/{user}/preferences/" + Escape(group, "group") + "/" + (name == null ? string.Empty : Escape(name, "name") + "/"),
                null);
            command.Body = new JObject { { "value", value == null ? JValue.CreateNull() : JToken.FromObject(value) } };
            return await this.RunAsync(command, cancellationToken).ConfigureAwait(false);
        }

        public Task<Response<Private.Types.Preferences.AllPreferences>> GetAllPreferencesAsync(CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(
                new UserActionCommand<Private.Types.Preferences.AllPreferences>(HttpMethod.Get, "users/{user}/preferences/", (token, settings) => Private.Types.Preferences.AllPreferences.ParseJToken(token)),
                cancellationToken);
        }

        /// <summary>
        /// Moves the source user's data to the destination account: the call is made as the
        /// source user, naming the destination by its token.
        /// </summary>
        public async Task<Response> MergeAccountAsync(string sourceUserId, string sourceToken, string destinationToken, CancellationToken? cancellationToken = null)
        {
            var command = new UserActionCommand<object>(HttpMethod.Post, "users/" + Escape(sourceUserId, "sourceUserId") + "/merge/", null);
            command.Headers.Add(OAuth2.AuthorizationHeader, "Bearer " + Require(sourceToken, "sourceToken"));
            command.Body = new JObject { { "type", "merge" }, { "destinationtoken", Require(destinationToken, "destinationToken") } };
            return await this.RunAsync(command, cancellationToken).ConfigureAwait(false);
        }

        public Task<Response<string>> UploadClientLogsAsync(IEnumerable<Private.Types.ClientLogs.ClientLogItem> clientLogItems, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new UploadClientLogsCommand { ClientLogItems = clientLogItems }, cancellationToken);
        }

        public Task<Response> UpdateUserCollectionAsync(IEnumerable<Product> songs, bool finalBatch, ClientType sourceClient, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new UpdateUserCollectionCommand { Songs = songs, FinalBatch = finalBatch, ClientType = sourceClient }, cancellationToken);
        }

        public Task<Response<Private.Types.UserCollection.BatchUploadInfo>> BrowseUserCollectionAsync(CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new BrowseUserCollectionCommand(), cancellationToken);
        }

        public Task<Response<Private.Types.Acquire.RedeemVoucherResponse>> RedeemVoucherAsync(IEnumerable<Private.Types.Account.SubscriptionType> voucherTypes, string voucherCode, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new RedeemVoucherCommand { VoucherTypes = voucherTypes, VoucherCode = voucherCode }, cancellationToken);
        }

        public Task<Response<Private.Types.Devices.DeviceStatus>> GetDeviceStatusAsync(string deviceId, CancellationToken? cancellationToken = null)
        {
            var command = new UserActionCommand<Private.Types.Devices.DeviceStatus>(
                HttpMethod.Get,
                "devices/" + Escape(deviceId, "deviceId") + "/status/",
                (token, settings) => Nokia.Music.Internal.Parsing.ParseHelper.ParseEnumOrDefault(token.Value<string>("status"), Private.Types.Devices.DeviceStatus.Unknown));
            return this.RunAsync(command, cancellationToken);
        }

        public Task<Response<List<KeyValuePair<string, string>>>> GetUserVariantsAsync(string deviceId, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GetUserVariantsCommand { DeviceId = deviceId }, cancellationToken);
        }

        public Task<Response<Private.Types.FTU.Ftu>> GetDeviceFtuDataAsync(string mnc, string mcc, string deviceId, Platform platform, bool useCallerIp = true, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GetDeviceFTUDataCommand { Mnc = mnc, Mcc = mcc, DeviceId = deviceId, Platform = platform, UseCallerIp = useCallerIp }, cancellationToken);
        }

        public async Task<Response<List<Private.Types.Advertising.Ad>>> GetAdsAsync(Private.Types.Advertising.AdRequestParameters requestParameters, CancellationToken? cancellationToken = null)
        {
            if (requestParameters == null)
            {
                throw new ArgumentNullException("requestParameters");
            }

            var command = new GetAdsCommand
            {
                Id = requestParameters.Id,
                AdType = requestParameters.AdType,
                Trigger = requestParameters.Trigger,
                Count = requestParameters.Count,
                Latitude = requestParameters.Latitude,
                Longitude = requestParameters.Longitude,
                Width = requestParameters.Width,
                Height = requestParameters.Height,
                MixId = requestParameters.MixId,
                Mcc = requestParameters.Mcc,
                Mnc = requestParameters.Mnc,
                AndroidAId = requestParameters.AndroidAId,
                AndroidId = requestParameters.AndroidId,
                Idfa = requestParameters.Idfa,
                Waid = requestParameters.Waid,
                Wuid = requestParameters.Wuid,
                PlayMode = requestParameters.PlayMode,
                Model = requestParameters.Model,
                Manufacturer = requestParameters.Manufacturer,
                Platform = requestParameters.Platform
            };
            return await this.RunAsync(command, cancellationToken).ConfigureAwait(false);
        }

        public Task<ListResponse<Private.Types.Acquire.ProductStoreLink>> GetProductStoreLinksAsync(Private.Types.Acquire.ProductStoreLinkPlatform platform, string productId, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new GetProductStoreLinksCommand { Platform = platform, ProductId = productId }, cancellationToken);
        }

        public Task<Response<Nokia.Service.Media.Types.Purchase.AcquireProductResponse>> AcquireProductAsync(string userId, string productId, string paymentModel, string usage, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new AcquireProductCommand { UserId = userId, ProductId = productId, PaymentModel = paymentModel, Usage = usage }, cancellationToken);
        }

        public Task<Response<Nokia.Service.Media.Types.Purchase.AcquireProductResponse>> AcquireProductAsync(string productId, string paymentModel, string usage, string imei, string affiliateId, CancellationToken? cancellationToken = null)
        {
            return this.RunAsync(new AcquireProductCommand { ProductId = productId, PaymentModel = paymentModel, Usage = usage, Imei = imei, AffiliateId = affiliateId }, cancellationToken);
        }
    }
}
