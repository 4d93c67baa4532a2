/*
 * Declares the one contract through which callers reach the music service. Nearly every member is
 * asynchronous and yields a Task of Response, Response<T> or ListResponse<T>, while a few members
 * build a Uri synchronously. Paged list calls share a startIndex and page-size pair. Almost every
 * member ends in an optional nullable CancellationToken, which is left null when the caller has
 * nothing to cancel. Older members are kept as Obsolete overloads that take a whole entity where
 * the newer ones take a string id. User-scoped calls take no token or user id, so that identity
 * comes from state outside the call, such as the token given to SetAuthenticationToken.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Commands.Custom;
using Nokia.Music.Private.Types;
using Nokia.Music.Private.Types.AnonAccount;
using Nokia.Music.Private.Types.Gamification;
using Nokia.Music.Private.Types.Lyrics;
using Nokia.Music.Private.Types.Update;
using Nokia.Music.Private.Views;
using Nokia.Music.Types;

namespace Nokia.Music
{
    /// <summary>
    /// Optional parameter defaults declared here are compiled into each call made through an
    /// IMusicClient reference. Changing a default here changes the value every recompiled caller
    /// passes. An implementing class may declare different defaults, but those apply only to calls
    /// made through the class type.
    /// </summary>
    public interface IMusicClient
    {
        /// <summary>
        /// A page is described by a zero-based startIndex and a page size. With the defaults a call
        /// asks for the first 10 matches, and startIndex 20 with itemsPerPage 10 describes the
        /// third page. requestId is a nullable Guid, so a caller may pass none.
        /// </summary>
        Task<ListResponse<Artist>> SearchArtistsAsync(string searchTerm, int startIndex = 0, int itemsPerPage = 10, 
            Guid? requestId = null, CancellationToken? cancellationToken = null);
        
        /// <summary>
        /// Suggestions come back as plain strings rather than Artist objects, and the default page
        /// size is 3 instead of the 10 used by full searches.
        /// </summary>
        Task<ListResponse<string>> GetArtistSearchSuggestionsAsync(string searchTerm, int itemsPerPage = 3, 
            Guid? requestId = null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Coordinates are plain doubles with no range given in the signature, and maxdistance is
        /// an int defaulting to 10 with no unit stated.
        /// </summary>
        Task<ListResponse<Artist>> GetArtistsAroundLocationAsync(double latitude, double longitude, int maxdistance = 10, 
            int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Takes no filter at all, only paging and cancellation; the genre variant below adds a
        /// genre id.
        /// </summary>
        Task<ListResponse<Artist>> GetTopArtistsAsync(int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null);

        /// <summary>
        /// The string-id overload is the non-obsolete form; the Genre overload after it carries the
        /// same paging defaults.
        /// </summary>
        Task<ListResponse<Artist>> GetTopArtistsForGenreAsync(string id, int startIndex = 0, int itemsPerPage = 10, 
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Obsolete with only a message produces a compiler warning, not an error, so callers of
        /// these entity overloads still build. Passing a literal null where the string id or the
        /// entity could go is ambiguous between the two overloads and needs a cast.
        /// </summary>
        [Obsolete("This type-overloaded version will be removed in the next major version")]
        Task<ListResponse<Artist>> GetTopArtistsForGenreAsync(Genre genre, int startIndex = 0, int itemsPerPage = 10, 
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Single items come back in Response&lt;T&gt; while collections use ListResponse&lt;T&gt;;
        /// this lookup has no paging parameters.
        /// </summary>
        Task<Response<Artist>> GetArtistAsync(string id, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Uses the same paging defaults as the other artist lists: startIndex 0 and itemsPerPage
        /// 10.
        /// </summary>
        Task<ListResponse<Artist>> GetSimilarArtistsAsync(string id, int startIndex = 0, int itemsPerPage = 10, 
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Removing this Obsolete overload breaks any caller that passes an Artist, because today
        /// such callers compile with only a warning.
        /// </summary>
        [Obsolete("This type-overloaded version will be removed in the next major version")]
        Task<ListResponse<Artist>> GetSimilarArtistsAsync(Artist artist, int startIndex = 0, int itemsPerPage = 10, 
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Category, OrderBy and SortOrder are nullable enums defaulting to null, so a caller can
        /// leave any one of them unset on its own; a plain enum would force a value.
        /// </summary>
        Task<ListResponse<Product>> GetArtistProductsAsync(string id, Category? category = null, OrderBy? orderBy = null, 
            SortOrder? sortOrder = null, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Takes an Artist instead of its id but otherwise mirrors the filters and defaults of the
        /// string overload above.
        /// </summary>
        [Obsolete("This type-overloaded version will be removed in the next major version")]
        Task<ListResponse<Product>> GetArtistProductsAsync(Artist artist, Category? category = null, OrderBy? orderBy = null,
            SortOrder? sortOrder = null, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null);

        Task<Response<Product>> GetProductAsync(string id, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Unlike its neighbours this returns the Mix directly rather than inside a Response
        /// wrapper.
        /// </summary>
        Task<Mix> GetMixAsync(string id, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Synchronous: returns a Uri without a Task and takes no CancellationToken.
        /// </summary>
        Uri GetTrackSampleUri(string id);

        Task<ListResponse<Product>> GetSimilarProductsAsync(string id, int startIndex = 0, int itemsPerPage = 10, 
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Obsolete Product overload; GetSimilarProductsAsync above is the id form with the same
        /// defaults.
        /// </summary>
        [Obsolete("This type-overloaded version will be removed in the next major version")]
        Task<ListResponse<Product>> GetSimilarProductsAsync(Product product, int startIndex = 0, int itemsPerPage = 10, 
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Category is a required non-nullable parameter here, unlike in SearchAsync, where it may
        /// be null.
        /// </summary>
        Task<ListResponse<Product>> GetTopProductsAsync(Category category, int startIndex = 0, int itemsPerPage = 10, 
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// The genre id comes before the required category, and both precede the paging pair.
        /// </summary>
        Task<ListResponse<Product>> GetTopProductsForGenreAsync(string id, Category category, int startIndex = 0, 
            int itemsPerPage = 10, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Obsolete Genre overload of the previous method, with the same defaults.
        /// </summary>
        [Obsolete("This type-overloaded version will be removed in the next major version")]
        Task<ListResponse<Product>> GetTopProductsForGenreAsync(Genre genre, Category category, int startIndex = 0,
            int itemsPerPage = 10, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Same shape as GetTopProductsAsync: a required category, then paging.
        /// </summary>
        Task<ListResponse<Product>> GetNewReleasesAsync(Category category, int startIndex = 0, int itemsPerPage = 10, 
            CancellationToken? cancellationToken = null);
        
        Task<ListResponse<Product>> GetNewReleasesForGenreAsync(string id, Category category, int startIndex = 0, 
            int itemsPerPage = 10, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Obsolete Genre overload of GetNewReleasesForGenreAsync.
        /// </summary>
        [Obsolete("This type-overloaded version will be removed in the next major version")]
        Task<ListResponse<Product>> GetNewReleasesForGenreAsync(Genre genre, Category category, int startIndex = 0, 
            int itemsPerPage = 10, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Takes no paging parameters, unlike the artist and product lists.
        /// </summary>
        Task<ListResponse<Genre>> GetGenresAsync(CancellationToken? cancellationToken = null);

        /// <summary>
        /// Every filter is optional: searchTerm and genreId may be null and the enums are nullable,
        /// so the signature allows a call with no arguments. The element type is MusicItem rather
        /// than Artist or Product.
        /// </summary>
        Task<ListResponse<MusicItem>> SearchAsync(string searchTerm = null, Category? category = null, string genreId = null, 
            OrderBy? orderBy = null, SortOrder? sortOrder = null, int startIndex = 0, int itemsPerPage = 10, 
            Guid? requestId = null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// The range is two required ints, followed by the same optional genre, ordering, paging
        /// and requestId that SearchAsync takes, without searchTerm and category.
        /// </summary>
        Task<ListResponse<MusicItem>> SearchBpmAsync(int minBpm, int maxBpm, string genreId = null, OrderBy? orderBy = null, 
            SortOrder? sortOrder = null, int startIndex = 0, int itemsPerPage = 10, 
            Guid? requestId = null, CancellationToken? cancellationToken = null);
        
        /// <summary>
        /// Returns strings with a default of 3; GetMusicArtistSuggestionsAsync further down takes
        /// the same arguments but returns Artist objects.
        /// </summary>
        Task<ListResponse<string>> GetSearchSuggestionsAsync(string searchTerm, int itemsPerPage = 3, Guid? requestId = null,
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// The three overloads of GetMixGroupsAsync differ only in the exclusivity filter: none,
        /// one exclusiveTag string, or a string array.
        /// </summary>
        Task<ListResponse<MixGroup>> GetMixGroupsAsync(int startIndex = 0, int itemsPerPage = 10, 
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// GetMixGroupsAsync(null) is ambiguous, because null converts to both the string and the
        /// string[] overload; a cast is needed to choose.
        /// </summary>
        Task<ListResponse<MixGroup>> GetMixGroupsAsync(string exclusiveTag, int startIndex = 0, int itemsPerPage = 10, 
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// exclusiveTag is optional here and defaults to null, and showFeaturedArtists defaults to
        /// false.
        /// </summary>
        Task<ListResponse<Mix>> GetAllMixesAsync(string exclusiveTag = null, int startIndex = 0, int itemsPerPage = 10,
            bool showFeaturedArtists = false, CancellationToken? cancellationToken = null);

        /// <summary>
        /// GetMixesAsync has six overloads: by group id or by MixGroup, each with no tag, one tag
        /// or a tag array. Only the two obsolete MixGroup forms lack showFeaturedArtists.
        /// </summary>
        Task<ListResponse<Mix>> GetMixesAsync(string id, bool showFeaturedArtists = false, CancellationToken? cancellationToken = null);

        /// <summary>
        /// A call GetMixesAsync(id, null) is ambiguous between this single-tag overload and the
        /// string-array one, so the null must be cast.
        /// </summary>
        Task<ListResponse<Mix>> GetMixesAsync(string id, string exclusiveTag, bool showFeaturedArtists = false, 
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Obsolete and without showFeaturedArtists; the MixGroup overload near the end that takes
        /// a string array is the non-obsolete entity form.
        /// </summary>
        [Obsolete("This type-overloaded version will be removed in the next major version")]
        Task<ListResponse<Mix>> GetMixesAsync(MixGroup group, CancellationToken? cancellationToken = null);

        [Obsolete("This type-overloaded version will be removed in the next major version")]
        Task<ListResponse<Mix>> GetMixesAsync(MixGroup group, string exclusiveTag, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Like genres, languages take no paging parameters.
        /// </summary>
        Task<ListResponse<Language>> GetLanguagesAsync(CancellationToken? cancellationToken = null);

        /// <summary>
        /// Synchronous: returns a Uri for the requested scopes and takes no client secret, unlike
        /// the token exchange that follows.
        /// </summary>
        Uri GetAuthenticationUri(Scope scopes);

        /// <summary>
        /// Exchanges the client secret and an auth code for an AuthToken, which is the type
        /// SetAuthenticationToken accepts.
        /// </summary>
        Task<AuthToken> GetAuthenticationTokenAsync(string clientSecret, string authCode, CancellationToken? cancellationToken = null);

        /// <summary>
        /// This is the only void member, so a token set here can show its effect only through later
        /// calls on the same instance.
        /// </summary>
        void SetAuthenticationToken(AuthToken authToken);

        /// <summary>
        /// Carries only the client secret and no token, so the token it refreshes comes from state
        /// held outside the call, such as one passed to SetAuthenticationToken.
        /// </summary>
        Task<AuthToken> RefreshAuthenticationTokenAsync(string clientSecret, CancellationToken? cancellationToken = null);

        /// <summary>
        /// action is a nullable enum defaulting to null, so the action filter can be left out.
        /// </summary>
        Task<ListResponse<UserEvent>> GetUserPlayHistoryAsync(UserEventAction? action = null, 
            int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Both date bounds are optional and nullable, and the default page size is 3.
        /// </summary>
        Task<ListResponse<Artist>> GetUserTopArtistsAsync(DateTime? startDate = null, DateTime? endDate = null, 
            int itemsPerPage = 3, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Takes only a page size, with a default of 3, and no startIndex, so a caller cannot ask
        /// for later pages through this signature.
        /// </summary>
        Task<ListResponse<Mix>> GetUserRecentMixesAsync(int itemsPerPage = 3, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Returns the fully qualified TokenResponse from the internal authorization namespace
        /// rather than the AuthToken that GetAuthenticationTokenAsync yields; refreshToken is
        /// optional.
        /// </summary>
        Task<Response<Nokia.Music.Internal.Authorization.TokenResponse>> GetTokenFromAuthorisationCodeAsync(string authCode, string clientId, 
            string clientSecret, string refreshToken = null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// TRequest is constrained to ExternalRequestBase, and the same TRequest type comes back,
        /// so the result is the command type itself rather than a Response wrapper.
        /// </summary>
        Task<TRequest> ExecuteCustomAsync<TRequest>(TRequest command, CancellationToken? cancellationToken = null)
            where TRequest : ExternalRequestBase;

        Task<ListResponse<ClientVersion>> GetClientVersionsAsync(string currentVersion, CancellationToken? cancellationToken = null);

        /// <summary>
        /// duration is a nullable int while isSignedIn is a required bool with no default;
        /// requestId and cancellation are optional.
        /// </summary>
        Task<Response<LyricsResponse>> GetLyricsAsync(string title, string artist, int? duration, string entityId, bool isSignedIn, 
            Guid? requestId = null, CancellationToken? cancellationToken = null);

        Task<Response<UserProduct>> GetUserProductAsync(string productId, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Paging here uses nullable ints, maxItems and startIndex, instead of the usual
        /// non-nullable pair. orderBy and sortOrder are strings rather than the OrderBy and
        /// SortOrder enums, and categories is a string array.
        /// </summary>
        Task<ListResponse<UserProduct>> GetUserProductsAsync(int? maxItems = null, int? startIndex = null, 
            string[] categories = null, string usageType = null, string orderBy = null, string sortOrder = null, 
            Guid? requestId = null, CancellationToken? cancellationToken = null);

        /* GIGS */
        Task<ListResponse<Private.Types.Gigs.Gig>> GetGigsAsync(double latitude, double longitude, string searchQuery = null,
            int maxItems = 100, bool filterByLocation = false, DateTime? startDate = null, DateTime? endDate = null,
            CancellationToken? cancellationToken = null);
        /// <summary>
        /// The gig queries share latitude and longitude, a maxItems default of 100, and optional
        /// nullable start and end dates. They differ in their key: a search query, an artist id, an
        /// artist name or a venue id.
        /// </summary>
        Task<ListResponse<Private.Types.Gigs.Gig>> GetGigsByArtistAsync(double latitude, double longitude, string artistId,
            int maxItems = 100, bool filterByLocation = false, DateTime? startDate = null, DateTime? endDate = null,
            CancellationToken? cancellationToken = null);
        /// <summary>
        /// Artist-name variant, with the same defaults as the artist-id variant.
        /// </summary>
        Task<ListResponse<Private.Types.Gigs.Gig>> GetGigsByArtistNameAsync(double latitude, double longitude, string artistName,
           int maxItems = 100, bool filterByLocation = false, DateTime? startDate = null, DateTime? endDate = null,
           CancellationToken? cancellationToken = null);
        /// <summary>
        /// The venue variant has no filterByLocation parameter.
        /// </summary>
        Task<ListResponse<Private.Types.Gigs.Gig>> GetGigsByVenueAsync(double latitude, double longitude, string venueId,
            int maxItems = 100, DateTime? startDate = null, DateTime? endDate = null,
            CancellationToken? cancellationToken = null);
        /// <summary>
        /// Latitude and longitude are optional here and default to 0d, so a call without them
        /// passes the point 0,0.
        /// </summary>
        Task<Response<Private.Types.Gigs.Gig>> GetGigByIdAsync(string gigId, double latitude = 0d, double longitude = 0d, CancellationToken? cancellationToken = null);

        /// <summary>
        /// TView must derive from View and have a parameterless constructor; the caller passes a
        /// view instance and receives a Response of the same type.
        /// </summary>
        Task<Response<TView>> GetViewAsync<TView>(TView view, Guid? requestId = null, 
            CancellationToken? cancellationToken = null) where TView: View, new();

        /// <summary>
        /// Non-generic counterpart of GetViewAsync for one specific view, with the same requestId
        /// and cancellation parameters.
        /// </summary>
        Task<Response<UserHomeView>> GetUserHomeViewAsync(UserHomeView view, Guid? requestId = null,
            CancellationToken? cancellationToken = null);

        Task<Response<HomeView>> GetHomeViewAsync(HomeView view, Guid? requestId = null,
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Takes its view but, unlike the two view calls above, no requestId.
        /// </summary>
        Task<Response<GarvaToView>> GetGarvaToViewAsync(GarvaToView garvaToView,
              CancellationToken? cancellationToken = null);

        Task<Response<UserMixesView>> GetUserMixesAsync(CancellationToken? cancellationToken = null);

        /// <summary>
        /// Returns the non-generic Response, so the caller gets no payload. It takes UserEvent
        /// items, the element type GetUserPlayHistoryAsync returns.
        /// </summary>
        Task<Response> AddUserHistoryAsync(IEnumerable<UserEvent> userHistories, 
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Get anonymous access token with default preferences
        /// </summary>
        Task<Response<TokenResponse>> GetAnonAccountAsync(Scope scopes, AnonUserRequestParameters parameters,
            bool? allowPostMergeUsage = null, bool ignoreScopesForRefresh = false, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Synchronous Uri builders for artist images; width and height are nullable ints that both
        /// default to null.
        /// </summary>
        Uri GetArtistImageUriByName(string artistName, int? width = null, int? height = null);
        Uri GetArtistImageUriById(string artistId, int? width = null, int? height = null);
        /// <summary>
        /// Async counterparts wrap the Uri in Response&lt;Uri&gt; and accept a CancellationToken.
        /// </summary>
        Task<Response<Uri>> GetArtistImageUriByIdAsync(string artistId, int? width = null, int? height = null, CancellationToken? cancellationToken = null);
        Task<Response<Uri>> GetArtistImageUriByNameAsync(string artistName, int? width = null, int? height = null, CancellationToken? cancellationToken = null);
        /// <summary>
        /// One of two LogUserSessionAsync overloads: this one takes a DeviceType, the other a
        /// Platform.
        /// </summary>
        Task<Response<bool>> LogUserSessionAsync(DeviceType deviceType, CancellationToken? cancellationToken = null);

        /// <summary>
        /// artistNames, maxItems and soundQuality are all required, and soundQuality is a list
        /// rather than a single value.
        /// </summary>
        Task<Response<Mix>> CreateArtistRadioStationAsync(List<string> artistNames, int maxItems,
            List<SoundQuality> soundQuality, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Returns Task&lt;Response&lt;bool&gt;&gt; even though the name has no Async suffix.
        /// </summary>
        Task<Response<bool>> CanUsePlayme(CancellationToken? cancellationToken = null);

        /// <summary>
        /// filterRelationships is a list of relationship types, and pageSize is required here while
        /// startIndex defaults to 0.
        /// </summary>
        Task<ListResponse<Private.Types.Relationships.Relationship>> GetUserRelationshipsAsync(List<Private.Types.Relationships.RelationshipTypes> filterRelationships, int pageSize, int startIndex = 0,
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// The relationship calls come in pairs, one keyed by entityId and one by artistName.
        /// </summary>
        Task<Response<Private.Types.Relationships.RelationshipResponse>> AddRelationshipAsync(Private.Types.Relationships.RelationshipTypes relationshipType, string entityId, 
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Takes many artist ids in one call and returns only a bool.
        /// </summary>
        Task<Response<bool>> LikeArtistsAsync(List<string> artistIds, CancellationToken? cancellationToken = null);
       
        Task<Response<Private.Types.Relationships.RelationshipResponse>> AddRelationshipForNameAsync(Private.Types.Relationships.RelationshipTypes relationshipType, string artistName,
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Returns a RelationshipStatus rather than the RelationshipResponse the add and get calls
        /// return.
        /// </summary>
        Task<Response<Private.Types.Relationships.RelationshipStatus>> CheckRelationshipExistsAsync(Private.Types.Relationships.RelationshipTypes relationshipType, string entityId, CancellationToken? cancellationToken = null);

        Task<Response<Private.Types.Relationships.RelationshipStatus>> CheckRelationshipExistsForNameAsync(Private.Types.Relationships.RelationshipTypes relationshipType, string artistName, 
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Delete is declared only in its id-keyed form; there is no name-keyed overload.
        /// </summary>
        Task<Response<bool>> DeleteRelationshipAsync(Private.Types.Relationships.RelationshipTypes relationshipType, string entityId, CancellationToken? cancellationToken = null);

        Task<Response<Private.Types.Relationships.RelationshipResponse>> GetUserRelationshipAsync(Private.Types.Relationships.RelationshipTypes relationshipType, string entityId, CancellationToken? cancellationToken = null);

        Task<Response<Private.Types.Relationships.RelationshipResponse>> GetUserRelationshipForNameAsync(Private.Types.Relationships.RelationshipTypes relationshipType, string artistName, 
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// deviceId defaults to null and allTerritories to false.
        /// </summary>
        Task<Response<Private.Types.Account.SubscriptionResponse>> GetUserSubscriptionsAsync(string deviceId = null, bool allTerritories = false, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Acquiring comes in three forms: by offering id here, by device with
        /// currentSubscriptionLength defaulting to 0, and a longer overload further down that adds
        /// platform, free trial, package and payment flow.
        /// </summary>
        Task<Response<Private.Types.Account.AcquireSubscriptionResponse>> AcquireSubscriptionAsync(string offeringId,
            CancellationToken? cancellationToken = null);

        Task<Response<Private.Types.Account.AcquireSubscriptionResponse>> AcquireSubscriptionByDeviceAsync(string deviceId, int currentSubscriptionLength = 0,
            CancellationToken? cancellationToken = null);

        Task<Response<string>> CancelSubscriptionAsync(string subscriptionId, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Returns only a bool; PaymentTransactionStatusAsync further down returns a
        /// TransactionStatus instead.
        /// </summary>
        Task<Response<bool>> GetTransactionStatusAsync(string transactionId, CancellationToken? cancellationToken = null);

        /// <summary>
        /// mnc precedes mcc, and both are strings, so swapping them still compiles. offeringType
        /// and freeTrialsOnly have no defaults.
        /// </summary>
        Task<Response<Private.Types.Account.PremiumOfferings>> GetSubscriptionOfferingsAsync(string mnc, string mcc,
            Private.Types.Account.SubscriptionType offeringType, bool freeTrialsOnly, CancellationToken? cancellationToken = null);

        Task<Response> MarkInboxSeenAsync(CancellationToken? cancellationToken = null);

        /// <summary>
        /// imei and clientVersion are required strings and notificationUrl a required Uri.
        /// </summary>
        Task<Response> RegisterForPushNotificationsAsync(string imei, Uri notificationUrl, string clientVersion,
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// readMessagesOnly is a nullable bool, so null, true and false are three distinct inputs.
        /// </summary>
        Task<ListResponse<Private.Types.Inbox.InboxMessage>> GetInboxMessagesAsync(int pageSize, int startIndex = 0, bool? readMessagesOnly = null,
            DateTime? startDate = null, DateTime? endDate = null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// The first start overload is seeded by an optional SeedCollection and provider, and the
        /// second by a required shareId. The state call then works from a sessionId, pageSize and
        /// step.
        /// </summary>
        Task<Response<Private.Types.Radio.PlaySessionResponse>> StartPlaySessionAsync(int pageSize, 
           Nokia.Music.Types.SeedCollection seeds = null, SoundQuality? soundQuality = null, bool? isOffline = null, string provider = null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// StartPlaySessionAsync(10) binds only to the seeded overload, but
        /// StartPlaySessionAsync(10, null) is ambiguous, because null converts to both
        /// SeedCollection and string.
        /// </summary>
        Task<Response<Private.Types.Radio.PlaySessionResponse>> StartPlaySessionAsync(int pageSize,
            string shareId, SoundQuality? soundQuality = null, bool? isOffline = null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// sessionId, pageSize and step are required; only soundQuality and cancellation are
        /// optional.
        /// </summary>
        Task<Response<Private.Types.Radio.PlaySessionResponse>> GetPlaySessionStateAsync(string sessionId, int pageSize, int step,
            SoundQuality? soundQuality = null, CancellationToken? cancellationToken = null);


        /// <summary>
        /// The ads calls mirror the three play-session calls, add AdParams to the seeded start and
        /// return AdsPlaySessionResponse.
        /// </summary>
        Task<Response<Private.Types.Radio.AdsPlaySessionResponse>> StartAdsPlaySessionAsync(int pageSize,
            Nokia.Music.Types.SeedCollection seeds = null, Private.Types.Advertising.AdParams advertParams = null, SoundQuality? soundQuality = null, bool? isOffline = null, 
            string provider = null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// The same null ambiguity applies: a bare null second argument fits both the
        /// SeedCollection and the shareId overload.
        /// </summary>
        Task<Response<Private.Types.Radio.AdsPlaySessionResponse>> StartAdsPlaySessionAsync(int pageSize,
            string shareId, SoundQuality? soundQuality = null, bool? isOffline = null, CancellationToken? cancellationToken = null);

        Task<Response<Private.Types.Radio.AdsPlaySessionResponse>> GetAdsPlaySessionStateAsync(string sessionId, int pageSize, int step,
            SoundQuality? soundQuality = null, CancellationToken? cancellationToken = null);


        /// <summary>
        /// seeds and productId are required, and the two clientDev strings default to null.
        /// </summary>
        Task<Response<Private.Types.Sharing.GetSharingLinkResponse>> GetSharingLinkAsync(Nokia.Music.Types.SeedCollection seeds, string productId,
           string clientDevKey=null, string clientDevValue=null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// The gamification members take no paging; several are named Command but still return
        /// Tasks like the Async members.
        /// </summary>
        Task<ListResponse<IBadge>> GetBadgesAsync(CancellationToken? cancellationToken = null);
        Task<Response<IGamificationProfile>> GetProfileAsync(CancellationToken? cancellationToken = null);
        Task<Response<IGamificationProfile>> FindProfileAsync(string name, CancellationToken? cancellationToken = null);
        Task<ListResponse<IGamificationProfile>> GetLeaderboardCommand(LeaderboardType leaderboardType, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Add, delete and list of favourite users each return a list of profiles, and add and
        /// delete are keyed by a user id hash string.
        /// </summary>
        Task<ListResponse<IGamificationProfile>> AddFavouriteUserCommand(string userIdHash, CancellationToken? cancellationToken = null);
        Task<ListResponse<IGamificationProfile>> DeleteFavouriteUserCommand(string userIdHash, CancellationToken? cancellationToken = null);
        Task<ListResponse<IGamificationProfile>> GetFavouriteUsersCommand(CancellationToken? cancellationToken = null);

        Task<Response<IGamificationProfile>> SetProfileAsync(IGamificationProfile gamificationProfile, CancellationToken? cancellationToken = null);

        Task<Response<int>> GetInboxUnreadCountAsync(CancellationToken? cancellationToken = null);


        /// <summary>
        /// Generic over TValue, so a value of any type can be passed; group and name are required
        /// strings.
        /// </summary>
        Task<Response> UpdateUserPreferenceAsync<TValue>(string group, string name, TValue value,
            CancellationToken? cancellationToken = null);

        Task<Response<Private.Types.Preferences.AllPreferences>> GetAllPreferencesAsync(CancellationToken? cancellationToken = null);

        /// <summary>
        /// Three required strings, the source user id, source token and destination token, with a
        /// non-generic Response as the result.
        /// </summary>
        Task<Response> MergeAccountAsync(string sourceUserId, string sourceToken, string destinationToken, CancellationToken? cancellationToken = null);

        Task<Response<string>> UploadClientLogsAsync(IEnumerable<Private.Types.ClientLogs.ClientLogItem> clientLogItems, CancellationToken? cancellationToken = null);

        /// <summary>
        /// maxItems is required, startIndex defaults to 0, and soundQuality is optional here but
        /// required in CreateArtistRadioStationAsync.
        /// </summary>
        Task<Response<Mix>> GetRadioStationAsync(string mixId, int maxItems, int startIndex=0, List<SoundQuality> soundQuality = null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Songs are passed as Product items together with a required finalBatch flag and the
        /// sourceClient type.
        /// </summary>
        Task<Response> UpdateUserCollectionAsync(IEnumerable<Product> songs, bool finalBatch, Private.Types.ClientType sourceClient, CancellationToken? cancellationToken = null);

        Task<Response<Private.Types.UserCollection.BatchUploadInfo>> BrowseUserCollectionAsync(CancellationToken? cancellationToken = null);

        /// <summary>
        /// This overload limits the accepted voucher types; passing only the code selects the
        /// overload declared next.
        /// </summary>
        Task<Response<Private.Types.Acquire.RedeemVoucherResponse>> RedeemVoucherAsync(IEnumerable<Private.Types.Account.SubscriptionType> voucherTypes, string voucherCode, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Redeems a voucher of any subscription type.
        /// </summary>
        Task<Response<Private.Types.Acquire.RedeemVoucherResponse>> RedeemVoucherAsync(string voucherCode, CancellationToken? cancellationToken = null);

        Task<Response<Private.Types.Devices.DeviceStatus>> GetDeviceStatusAsync(string deviceId, CancellationToken? cancellationToken = null);

        /// <summary>
        /// maxItems is a nullable int defaulting to null.
        /// </summary>
        Task<ListResponse<Tweet>> GetTweetsForArtistAsync(string artistId, int? maxItems=null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Returns Artist objects, unlike GetArtistSearchSuggestionsAsync, which returns strings,
        /// though both default to 3 items.
        /// </summary>
        Task<ListResponse<Artist>> GetMusicArtistSuggestionsAsync(string searchTerm, int itemsPerPage = 3,
            Guid? requestId = null, CancellationToken? cancellationToken = null);

        Task<ListResponse<Mix>> GetMixesAsync(string id, string[] exclusivity, bool showFeaturedArtists = false, CancellationToken? cancellationToken = null);
        /// <summary>
        /// The non-obsolete MixGroup form, taking a tag array and showFeaturedArtists.
        /// </summary>
        Task<ListResponse<Mix>> GetMixesAsync(MixGroup group, string[] exclusivity, bool showFeaturedArtists = false, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Array form of the mix-group exclusivity filter, with the usual paging defaults.
        /// </summary>
        Task<ListResponse<MixGroup>> GetMixGroupsAsync(string[] exclusivity, int startIndex = 0, int itemsPerPage = 10, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Variants come back as a List of string key-value pairs inside a Response.
        /// </summary>
        Task<Response<List<KeyValuePair<string, string>>>> GetUserVariantsAsync(string deviceId, CancellationToken? cancellationToken = null);

        /// <summary>
        /// useCallerIp defaults to true, the only bool parameter in this interface whose default is
        /// true.
        /// </summary>
        Task<Response<Private.Types.FTU.Ftu>> GetDeviceFtuDataAsync(string mnc, string mcc, string deviceId, Platform platform, bool useCallerIp=true,
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Returns a List of Ad inside Response rather than a ListResponse.
        /// </summary>
        Task<Response<List<Private.Types.Advertising.Ad>>> GetAdsAsync(Private.Types.Advertising.AdRequestParameters requestParameters, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Get store links based on ISRC or other product identifiers.
        /// </summary>
        Task<ListResponse<Private.Types.Acquire.ProductStoreLink>> GetProductStoreLinksAsync(Private.Types.Acquire.ProductStoreLinkPlatform platform,
            string productId, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Acquires a product for the given user; the answer has the content links, or (202 Accepted)
        /// the payment product id when it must be paid first (OpePaymentRequired).
        /// </summary>
        Task<Response<Nokia.Service.Media.Types.Purchase.AcquireProductResponse>> AcquireProductAsync(string userId, string productId, string paymentModel,
            string usage, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Acquires a product for the signed-in user; imei goes with an activated unlimited-downloads device.
        /// </summary>
        Task<Response<Nokia.Service.Media.Types.Purchase.AcquireProductResponse>> AcquireProductAsync(string productId, string paymentModel, string usage,
            string imei, string affiliateId, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Get the subscription URL for an offering.
        /// </summary>
        /// <param name="mnc">Mobile network code.</param>
        Task<Response<Private.Types.Account.AcquireSubscriptionUrl>> AcquireSubscriptionUrlAsync(string offeringId, Platform platform, 
            string mnc, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Get the account profile for the owner for the App Token supplied
        /// </summary>
        Task<Response<Private.Types.Account.Profile>> GetMyProfileAsync(CancellationToken? cancellationToken = null);

        // Members the Android app's feature layer calls.

        /// <summary>
        /// Logs a music session for the client platform (instead of a device type).
        /// </summary>
        Task<Response<bool>> LogUserSessionAsync(Platform platform, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Acquires a subscription to an offering package from the given platform; freeTrial
        /// takes the offering's free trial.
        /// </summary>
        Task<Response<Private.Types.Account.AcquireSubscriptionResponse>> AcquireSubscriptionAsync(string offeringId, Platform platform, bool freeTrial,
            string packageId = null, string mcc = null, string mnc = null, Private.Types.Payments.Flow flow = Private.Types.Payments.Flow.Normal,
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Starts the payment of an acquired package through a provider; hash is the one the
        /// acquire answer carried, requestId a fresh id of this attempt.
        /// </summary>
        Task<Response<Private.Types.Payments.StartPaymentResponse>> StartPaymentAsync(string offeringId, Platform platform, string mnc,
            Private.Types.Payments.ProviderId providerId, string hash, string requestId, string mcc, string packageId, bool isMobileDataConnection,
            string manufacturer, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Returns a TransactionStatus, where GetTransactionStatusAsync returns only a bool.
        /// </summary>
        Task<Response<Private.Types.Payments.TransactionStatus>> PaymentTransactionStatusAsync(string transactionId, CancellationToken? cancellationToken = null);

        Task<Response<Private.Types.Home.HomeResponse>> GetHomescreenAsync(Private.Types.Home.HomeRequest request, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Stream or download addresses of the given tracks in the given quality.
        /// </summary>
        Task<Response<Private.Types.Media.MediaLinksResponse>> GetMediaLinksAsync(SoundQuality quality, string[] ids, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Returns the same List of GenreRelationship type that UpdateGenreRelationshipsAsync
        /// returns.
        /// </summary>
        Task<Response<List<Private.Types.Relationships.GenreRelationship>>> GetGenreRelationshipsAsync(CancellationToken? cancellationToken = null);

        /// <summary>
        /// Replaces the user's genre relationships with the ones given.
        /// </summary>
        Task<Response<List<Private.Types.Relationships.GenreRelationship>>> UpdateGenreRelationshipsAsync(IEnumerable<Private.Types.Relationships.GenreRelationship> relationships,
            CancellationToken? cancellationToken = null);

        Task<Response<Private.Types.Terms.TermsAndConditions>> GetTsAndCsAsync(CancellationToken? cancellationToken = null);

        /// <summary>
        /// A token for the client itself, with no user, for the given scopes.
        /// </summary>
        Task<Response<TokenResponse>> GetClientTokenAsync(Scope scopes, CancellationToken? cancellationToken = null);

        /// <summary>
        /// All five identifying strings and the platform are required, and the result is a
        /// non-generic Response.
        /// </summary>
        Task<Response> RegisterDeviceAsync(Platform platform, string deviceId, string timeZone, string language, string registrationId,
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// The user's own playlists kept on the service (one page).
        /// </summary>
        Task<ListResponse<Private.Types.Playlists.UserPlaylist>> GetUserPlaylistsAsync(int startIndex = 0, int itemsPerPage = 100, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Stores a new playlist (one without an id) or replaces the one with the playlist's id;
        /// the answer is the playlist as stored, with its service id and version.
        /// </summary>
        Task<Response<Private.Types.Playlists.UserPlaylist>> SaveUserPlaylistAsync(Private.Types.Playlists.UserPlaylist playlist, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Takes only the playlist id and returns a bool.
        /// </summary>
        Task<Response<bool>> DeleteUserPlaylistAsync(string playlistId, CancellationToken? cancellationToken = null);
    }
}
