using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Anon;
using Nokia.Music.Features.Platform;
using OAuthToken = Nokia.Music.Features.Account.OAuthToken;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Private;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Utilities;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Serialisation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Player;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Music.Private.Types.AnonAccount;
namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// Authorises music services for the background agent by providing OAuth2 and anonymous user tokens
    /// </summary>
    /// <inheritdoc/>
    public class BackgroundAuthorisationProvider : IBackgroundAuthorisationProvider, IAuthHeaderDataProvider, IUserIdProvider
    {
        /// <summary>
        /// Key of the signed-in user's token in the "userdetails" dictionary; a missing key counts
        /// as not signed in.
        /// </summary>
        private const string OAuthTokenKey = "OAuthToken";
        private const string UserDetailsFileName = "userdetails";

        private readonly TokenAuthHasher _tokenAuthHasher = new TokenAuthHasher();

        /// <inheritdoc />
        [Inject]
        public IMusicClientLogger ClientLogger { get; set; }

        /// <inheritdoc />
        [Inject]
        public IMusicClientFactory MusicApiFactory { get; set; }

        /// <inheritdoc />
        [Inject]
        public INokiaAccountSettings NokiaAccountSettings { get; set; }

        /// <inheritdoc />
        [Inject]
        public IPlayerEventsManager PlayerEventsManager { get; set; }

        /// <inheritdoc />
        [Inject]
        public ISerialiser Serialiser { get; set; }

        /// <summary>
        /// Gets the SSO OAuth2 Token for the current user
        /// </summary>
        /// <remarks>
        /// The token is read from the serialised user details, as they are not available in memory when launched from the background agent.
        /// </remarks>
        public string SsoOAuth2Token
        {
            get
            {
                // Read from storage on every access, so each call goes back to the serialised file
                // and a read failure deletes that file.
                Dictionary<string, string> userDetails = GetUserDetails();

                if (userDetails != null && userDetails.ContainsKey(OAuthTokenKey))
                    return userDetails[OAuthTokenKey];

                return null;
            }
        }

        /// <summary>
        /// Checks the token refresh.
        /// </summary>
        /// <param name="isOnlinePlayback">if set to <c>true</c> [is online playback].</param>
        /// <returns></returns>
        /// <inheritdoc/>
        public async Task CheckTokenRefresh(bool isOnlinePlayback)
        {
            // While this makes the method look odd, if we haven't logged in to SSO
            // and this is an online playback session, then check the token
            if (isOnlinePlayback && string.IsNullOrEmpty(SsoOAuth2Token))
            {
                // Only reached for online playback with no signed-in token; a signed-in user's
                // token is never refreshed here.
                IAccountInfo accountInfo = GetCachedAnonimousUser();

                if (accountInfo != null && accountInfo.Token != null)
                {
                    // Expiry times are very short, refresh token BEFORE going forward!
                    OAuthToken userToken = accountInfo.Token;
                    // Refreshes before expiry, unlike GetUserTokenAsync, which waits until the
                    // token has actually expired, so playback is less likely to start with a token
                    // that lapses mid-stream.
                    if (userToken.IsAboutToExpire)
                    {
                        Logger.Info(this, "CheckTokenRefresh: token is near expiry ({0:s})",
                            userToken.Expiry);

                        // The refreshed token is announced through PlayerEventsManager; the cached
                        // accountInfo read above is not updated here.
                        await this.DoTokenRefresh(userToken);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the user identifier of the cached anonymous user
        /// </summary>
        /// <remarks>
        /// We allow anonymous users access in the event that the user is not able to log in
        /// or an issue arises when refreshing the token.
        ///
        /// Note that we need to call this and not this.SsoOAuth2Token as PhoneApplicationService
        /// is created new, and is hence will not have the deserialised user details.
        /// </remarks>
        /// <returns>The cached user identifier, or null</returns>
        public Task<string> GetUserIdAsync()
        {
            string userId = null;

            Dictionary<string, string> userDetails = GetUserDetails();
            // A missing or empty "UserId" falls through to the anonymous user.
            if (userDetails != null && userDetails.ContainsKey("UserId"))
                userId = userDetails["UserId"];
            
            if (string.IsNullOrEmpty(userId))
            {
                IAccountInfo accountInfo = GetCachedAnonimousUser();

                // The anonymous ID is only returned when that user also holds a token, so a
                // tokenless cached user yields null.
                if (accountInfo != null && accountInfo.Token != null)
                    userId = accountInfo.Id;
            }
            
            // Work is synchronous; GetCachedAnonimousUser blocks, so callers do not get a truly
            // asynchronous result.
            return Task.FromResult(userId);
        }

        /// <summary>
        /// Gets the cached anonymous user token
        /// </summary>
        /// <returns>The cached token, or null if there is no available token</returns>
        /// <inheritdoc/>
        /// <summary>
        /// The service refused the token: the cached anonymous user's token is refreshed now, so
        /// the next request carries a new one. A signed-in user's token is the sign-in's to renew.
        /// </summary>
        public async Task InvalidateUserTokenAsync()
        {
            if (!string.IsNullOrEmpty(SsoOAuth2Token))
            {
                return;
            }

            IAccountInfo accountInfo = GetCachedAnonimousUser();
            if (accountInfo != null && accountInfo.Token != null)
            {
                Logger.Info(this, "InvalidateUserTokenAsync: refreshing the refused anonymous user token");
                await this.DoTokenRefresh(accountInfo.Token);
            }
        }

        public async Task<string> GetUserTokenAsync()
        {
            // A signed-in token is returned as is, without any expiry check or refresh.
            string sso = SsoOAuth2Token;

            // If this is populated, return it. Don't slam the end point if we don't need to.
            if (!string.IsNullOrEmpty(sso))
                return sso;

            // Get the anonymous user and the token from it. We assume that
            // the anonymous user exists
            IAccountInfo accountInfo = GetCachedAnonimousUser();

            if (accountInfo != null && accountInfo.Token != null)
            {
                OAuthToken userToken = accountInfo.Token;
                // Only a token that has already expired is refreshed here; one that is merely
                // about to expire is returned unchanged.
                if (userToken.HasExpired)
                {
                    Logger.Info(this, "GetUserTokenAsync: token has expired ({0:s})",
                        userToken.Expiry);
                    
                    OAuthToken refreshed = await this.DoTokenRefresh(userToken);
                    if (refreshed != null)
                        return refreshed.BearerToken;
                }

                // Without a new token from the refresh, the cached bearer token is returned.
                return accountInfo.Token.BearerToken;
            }

            return null;
        }

        /// <summary>
        /// Uses the Native Account SDK to hash data for token authentication
        /// </summary>
        /// <param name="data">The data to hash</param>
        /// <returns>A hash of the provided data</returns>
        /// <inheritdoc/>
        public string HashForTokenAuthentication(string data)
        {
            // Hash is keyed with the account consumer secret; NokiaAccountSettings must be
            // injected before this is called.
            return _tokenAuthHasher.HashForTokenAuthentication(NokiaAccountSettings.ConsumerSecret, data);
        }

        /// <summary>
        /// Executes a token refresh
        /// </summary>
        /// <returns>The new token, or null when the refresh gave none</returns>
        private async Task<OAuthToken> DoTokenRefresh(OAuthToken userToken)
        {
            Logger.Info(this, "DoTokenRefresh: refreshing anonymous user token");
            
            AnonAccountModel anonModel = new AnonAccountModel(
                MusicApiFactory.Create(),
                new FeatureSerialiser(Serialiser));

            // Asks for new anonymous user details by sending only the old refresh token.
            IAccountInfo anonInfo = await anonModel.GetAnonUserDetailsAsync(
                new AnonUserRequestParameters()
                {
                    RefreshToken = userToken.RefreshToken
                },
                true);

            // Listeners are told only when a token came back and its bearer token differs from the
            // old one; a null result or the same token is silent.
            if (anonInfo != null && anonInfo.Token != null &&
                anonInfo.Token.BearerToken != userToken.BearerToken)
            {
                Logger.Info(this, "DoTokenRefresh: refreshed OK");
                
                PlayerEventsManager.OnAnonTokenRefresh.Raise(anonInfo.Token);
                return anonInfo.Token;
            }

            return null;
        }

        /// <summary>
        /// Gets the cached anonymous user
        /// </summary>
        /// <returns>The cached anonymous user account info, or Null if unavailable</returns>
        private IAccountInfo GetCachedAnonimousUser()
        {
            // A new model per call, so nothing is shared between calls other than what
            // TryGetCachedAnonymousUserAsync reads.
            AnonAccountModel anonModel = new AnonAccountModel(
                MusicApiFactory.Create(),
                new FeatureSerialiser(Serialiser));

            // We need to use the 'TryGetCachedAnonymousUserAsync()' method because there will never
            // be a cached user to the AnonAccountModel instance above, as it is not the same 'C#' instance
            // of the model that the app would create an anon user with
            Task<IAccountInfo> task = Task.Run(async () => await anonModel.TryGetCachedAnonymousUserAsync());

            // Blocks the caller until the cached user is read; Task.Run moves the async work off
            // the calling context first, and an exception surfaces here wrapped in an
            // AggregateException.
            task.Wait();
            return task.Result;
        }

        /// <summary>
        /// Get the user details from local storage
        /// </summary>
        /// <returns>A dictionary of user details</returns>
        private Dictionary<string, string> GetUserDetails()
        {
            try
            {
                return Serialiser.Deserialize<Dictionary<string, string>>(UserDetailsFileName);
            }
            catch (Exception ex)
            {
                // We'll get a common exception, so suppress it
                ClientLogger.LogAsync(ex, ClientLogCategory.KnownException);
                // A file that fails to read is deleted so later reads do not keep failing; the
                // user then counts as not signed in.
                Serialiser.Destroy(UserDetailsFileName);
                return null;
            }
        }
    }
}
