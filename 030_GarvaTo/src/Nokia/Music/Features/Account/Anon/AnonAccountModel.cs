using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Features.Utilities.Timers;
using ServerTime = Nokia.Music.Features.Utilities.Timers.ServerTime; // not System.ServerTime
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types.AnonAccount;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Account.Anon
{
    public sealed class AnonAccountModel : IAnonAccountModel
    {
        private const string SerializedAnonUserFilename = "AnonUser.dat";

        private const long AnonymousAccountScopes = 4161536L;

        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);

        public AnonAccountModel(IMusicClient apiClient, ISerialiser serialiser)
        {
            this.ApiClient = apiClient;
            this.Serialiser = serialiser;
        }

        private IMusicClient ApiClient { get; set; }

        private ISerialiser Serialiser { get; set; }

        public bool AnonymousUsageBlocked { get; private set; }

        /// <summary>
        /// Reads only the local cache, without taking the semaphore, so it may run at the same time
        /// as a refresh that is saving or deleting the file.
        /// </summary>
        public async Task<IAccountInfo> TryGetCachedAnonymousUserAsync()
        {
            return await this.TryGetCachedAnonymousUserCoreAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Provides a method for all account services to request anonymous account token refreshes.
        /// </summary>
        /// <param name="refreshOnlyRequest">When <c>true</c> only request a refresh, not a full token.</param>
        /// <returns>
        /// Awaitable task yilding information about the anonymous user.
        /// </returns>
        public async Task<IAccountInfo> GetAnonUserDetailsAsync(AnonUserRequestParameters requestParameters, bool refreshOnlyRequest = false)
        {
            IAccountInfo returnValue = null;

            // One request at a time, so two callers never read the same refresh token and race
            // each other while saving or clearing the cached file.
            await this._semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                // This just gets what was serialized so that we can get a valid refresh and access token (if available). If there is
                // no "refresh token" it will not be added to the request to get new tokens.
                await this.GetRefreshTokenFromCacheAsync(requestParameters).ConfigureAwait(false);

                // A refresh-only request sends no scopes (zero), so a scope mismatch warning is
                // expected when the server returns the account's scopes.
                long scopeLong = refreshOnlyRequest ? 0L : AnonymousAccountScopes;
                Scope scope = (Scope)scopeLong;

                Response<TokenResponse> response = await this.ApiClient.GetAnonAccountAsync(scope, requestParameters).ConfigureAwait(false);

                if (response.Succeeded)
                {
                    TokenResponse tokenResponse = response.Result;

                    // return what the server has returned, there maybe has been a scope mismatch?
                    if (scope != tokenResponse.Scopes)
                    {
                        Logger.Warning(this, "Scope mismatch. Requested:'{0}' Actual:'{1}'", scope, tokenResponse.Scopes);
                    }

                    returnValue = new AnonAccountInfo
                    {
                        Id = tokenResponse.UserId.ToString(),
                        Token = new OAuthToken
                        {
                            BearerToken = tokenResponse.AccessToken,
                            Expiry = ServerTime.UtcNow.AddSeconds(tokenResponse.ExpiresIn),
                            RefreshToken = tokenResponse.RefreshToken
                        },
                        Territory = tokenResponse.Territory
                    };

                    Logger.Critical(this, "Token call returned new token. Expires:{0:s} Now:{1:s}", returnValue.Token.Expiry, ServerTime.UtcNow);

                    // The whole account info, including the refresh token, is saved so a later
                    // call or a failed call can fall back to it.
                    await this.Serialiser.SaveAsync(SerializedAnonUserFilename, returnValue).ConfigureAwait(false);
                }
                else
                {
                    ApiCallFailedException restEx = response.Error as ApiCallFailedException;

                    if (restEx != null &&
                        restEx.StatusCode == HttpStatusCode.Conflict)
                    {
                        // The web service will return 409 Conflict for two reasons. First, the anonymous
                        // user has been merged with an identified one. Second, the refresh token has been
                        // rejected. In both cases the cached data is cleared.
                        if (refreshOnlyRequest || !string.IsNullOrEmpty(requestParameters.RefreshToken))
                        {
                            Logger.Warning(this, "Conflict response from Anon Account request - Refresh token rejected");

                            // After a conflict returnValue stays null, so the caller gets null and
                            // not a stale cached user.
                            await this.ClearAnonUserAsync().ConfigureAwait(false);
                        }
                        else
                        {
                            Logger.Warning(this, "Conflict response from Anon Account request - anonymous account has already been merged with full account");

                            await this.ClearAnonUserAsync().ConfigureAwait(false);

                            // Once set, this flag is never reset by this class, so anonymous use
                            // stays blocked for the lifetime of the instance.
                            this.AnonymousUsageBlocked = true;
                        }
                    }
                    else
                    {
                        // just return a cached value as we failed to get our new token from the server and didn't get a "Conflict" response
                        returnValue = await this.TryGetCachedAnonymousUserCoreAsync().ConfigureAwait(false);

                        // when the failure carried no status code, mark the cached token as expired so that a new refresh is forced
                        if (returnValue != null && restEx != null && restEx.StatusCode == null)
                        {
                            // Backdating the expiry by one day makes the cached token read as
                            // expired at once, while the saved refresh token is kept for the next
                            // attempt.
                            returnValue.Token.Expiry = ServerTime.UtcNow.AddDays(-1);
                            await this.Serialiser.SaveAsync(SerializedAnonUserFilename, returnValue).ConfigureAwait(false);
                        }
                    }
                }
            }
            finally
            {
                // Released in finally so a thrown load, save or API call never leaves the
                // semaphore held; otherwise every later GetAnonUserDetailsAsync call would wait
                // forever.
                this._semaphore.Release();
            }

            return returnValue;
        }

        private async Task GetRefreshTokenFromCacheAsync(AnonUserRequestParameters requestParameters)
        {
            if (requestParameters.RefreshToken == null)
            {
                // If we already have an anonymous user just send the refresh token to get the latest tokens.
                AnonAccountInfo currentAnonAccount = await this.TryGetCachedAnonymousUserCoreAsync().ConfigureAwait(false);

                if (currentAnonAccount != null && currentAnonAccount.Token != null)
                {
                    requestParameters.RefreshToken = currentAnonAccount.Token.RefreshToken;
                }
            }
        }

        public async Task ClearAnonUserAsync()
        {
            await this.Serialiser.DeleteAsync(SerializedAnonUserFilename).ConfigureAwait(false);
        }

        /// <summary>
        /// A file that fails to load is treated the same as a missing one and yields null; the bad
        /// file is not deleted here.
        /// </summary>
        private async Task<AnonAccountInfo> TryGetCachedAnonymousUserCoreAsync()
        {
            if (await this.Serialiser.ExistsAsync(SerializedAnonUserFilename).ConfigureAwait(false))
            {
                try
                {
                    return await this.Serialiser.LoadAsync<AnonAccountInfo>(SerializedAnonUserFilename).ConfigureAwait(false);
                }
                catch
                {
                }
            }

            return null;
        }
    }
}
