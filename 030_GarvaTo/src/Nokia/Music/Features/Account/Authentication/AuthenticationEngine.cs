/*
 * Signs a user in to the music service with OAuth, keeping the resulting token in memory and in a
 * cache file. AuthenticateAsync first tries the cached token and refreshes it through
 * CheckTokenRefreshAsync when it is close to expiry. When no usable cached token exists and the
 * call isn't silent, it builds an authorization URL and hands it to the broker's web flow. A
 * returned code passes through ContinueAuthenticateAsync to MakeTokenCallAsync, which exchanges a
 * code or a refresh token, saves the response to the cache and sets Token, Id and Territory
 * through SetAuthToken. SignOutAsync deletes the cache and clears that state.
 */
using System;
using System.Net;
using System.Security;
using System.Threading.Tasks;
using Nokia.Music.Features.Analytics;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Environment;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Features.Utilities.Timers;
using ServerTime = Nokia.Music.Features.Utilities.Timers.ServerTime; // not System.ServerTime
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Settings;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Account.Authentication
{
    public sealed class AuthenticationEngine : IAuthenticationEngine
    {
        /// <summary>
        /// Placeholder {1} is appended directly to the login URL, so the lowercased start point
        /// forms the path tail; for example, Login becomes "login".
        /// </summary>
        const string AuthUrlFormat = "{0}{1}?scope={2}&response_type={3}&client_id={4}&sessionid={5}&territory={6}&deviceid={7}";

        const String RequestScope = "all";
        const String ResponseType = "code";

        const String TokenCacheFilename = "AuthenticatedUser.dat";

        readonly IAnalyticsProperties _analyticsProperties;
        readonly IAuthenticationBroker _authenticationBroker;
        readonly ClientSettings _clientSettings;
        readonly IDeviceDetails _deviceDetails;
        readonly IMusicClient _musicClient;
        readonly ISerialiser _serialiser;

        #region Public API
        public AuthenticationEngine(IMusicClient musicClient, IDeviceDetails deviceDetails, IAuthenticationBroker authenticationBroker, FirstPartyClientSettings clientSettings, ISerialiser serialiser, IAnalyticsProperties analyticsProperties)
        {
            _musicClient = musicClient;
            _deviceDetails = deviceDetails;
            _authenticationBroker = authenticationBroker;
            _clientSettings = clientSettings as ClientSettings;
            _serialiser = serialiser;
            _analyticsProperties = analyticsProperties;
        }

        public string Id { get; private set; }

        public string Territory { get; private set; }

        public OAuthToken Token { get; private set; }

        /// <summary>
        /// Only callers set this; the engine resets it to Login after every web flow that doesn't
        /// succeed and after every token call.
        /// </summary>
        public AuthenticationStartPoint WebFlowStartPoint { private get; set; }

        public async Task<AuthResult> AuthenticateAsync(Boolean silent)
        {
            Logger.Info(this, "Starting sign-in flow. Silent:{0}", silent);

            var tokenResult = await _serialiser.LoadAsync<TokenResponse>(TokenCacheFilename);
            if (tokenResult != null)
            {
                SetAuthToken(tokenResult);

                // A Cancelled status here means the token was not close to expiry, so no refresh
                // call was made.
                var @interface = await CheckTokenRefreshAsync();
                if (@interface.Status == AuthStatus.Fail)
                {
                    Logger.Error(this, "Silent signin could not refresh to a valid token: Expires:{0:s} Now:{1:s}", tokenResult.ExpiresUtc, ServerTime.UtcNow);
                    ClearTokenInfo();

                    // A non-silent call keeps going into the web flow with the token cleared,
                    // while a silent call stops here.
                    if (silent) return new AuthResult(AuthStatus.ServiceError, "silent_refresh_failed");
                }
                else if (@interface.Status == AuthStatus.Ok || @interface.Status == AuthStatus.Cancelled)
                {
                    Logger.Critical(this, "Silent signin found a valid token. Expires:{0:s} Now:{1:s}", Token.Expiry, ServerTime.UtcNow);
                    return new AuthResult(AuthStatus.Ok);
                }
                else
                {
                    // Statuses such as NoNetwork, LimitedNetwork, SslError or ServiceError from
                    // the refresh keep the cached token in memory and still report Ok.
                    Logger.Info(this, "Silent signin found a token that could not be refreshed due to non-fail reason: {0}", @interface.Status);
                    return new AuthResult(AuthStatus.Ok);
                }
            }
            else if (silent)
            {
                return new AuthResult(AuthStatus.Fail, "silent_no_cached_token");
            }

            // Network availability is checked only before the web flow, not before the cache is
            // read or refreshed.
            if (!CheckNetwork())
            {
                return new AuthResult(AuthStatus.NoNetwork);
            }

            // Starting the OAuth web flow
            var url = String.Format(AuthUrlFormat,
                _clientSettings.AuthLoginUrl,
                WebFlowStartPoint.ToString().ToLowerInvariant(),
                RequestScope,
                ResponseType,
                _clientSettings.ConsumerKey,
                _analyticsProperties.SessionId,
                _clientSettings.CountryCode,
                _deviceDetails.DeviceIdentifier);

            // Copying the event to a local first means a handler removed between the null check
            // and the call can't cause a null invocation.
            var started = AuthenticationStarting;
            if (started != null) started();

            var authResult = await _authenticationBroker.AuthenticateAsync(url, _clientSettings.AuthRedirectUrl);

            switch (authResult.Status)
            {
                case AuthStatus.Ok:
                    // The Ok path returns without raising AuthenticationFinished.
                    return await ContinueAuthenticateAsync(authResult);

                case AuthStatus.External:
                    Logger.Debug(this, "Farming off to the OS for an external process...");
                    break;

                case AuthStatus.Fail:
                    Logger.Error(this, "Non OK status: {0}", authResult.Error);
                    break;

                case AuthStatus.SslError:
                    Logger.Error(this, "SSL trust failure");
                    break;

                case AuthStatus.LimitedNetwork:
                    Logger.Warning(this, "Limited Network");
                    break;

                case AuthStatus.NoNetwork:
                    Logger.Info(this, "No Network");
                    break;

                case AuthStatus.Cancelled:
                    Logger.Debug(this, "Authentication was cancelled by the user");
                    break;

                case AuthStatus.AccessDenied:
                    Logger.Debug(this, "Access was denied by the user");
                    break;

                case AuthStatus.AgeRestricted:
                    Logger.Debug(this, "Access was denied because the user is too young.");
                    break;

                default:
                    // Any status not listed above, such as ServiceError, throws.
                    throw new ArgumentException("Unknown AuthStatus");
            }

            // Resetting the start point means the next web flow opens at the login page unless the
            // caller sets it again.
            WebFlowStartPoint = AuthenticationStartPoint.Login;
            var finished = AuthenticationFinished;
            if (finished != null) finished(authResult.Status);

            return new AuthResult(authResult.Status, authResult.Error);
        }

        /// <summary>
        /// Returns Fail when there is no token or refresh token, and Cancelled when the token isn't
        /// about to expire. Only in the remaining case does it call the service, passing a null
        /// code together with the refresh token.
        /// </summary>
        public async Task<AuthResult> CheckTokenRefreshAsync()
        {
            if (Token == null || String.IsNullOrEmpty(Token.RefreshToken))
            {
                return new AuthResult(AuthStatus.Fail);
            }

            if (Token.IsAboutToExpire)
            {
                Logger.Critical(this, "Refreshing token Expires:{0:s}", Token.Expiry);

                return await MakeTokenCallAsync(null, Token.RefreshToken);
            }

            return new AuthResult(AuthStatus.Cancelled);
        }

        public async Task<AuthResult> SignOutAsync()
        {
            // The cache file is deleted first, so a later AuthenticateAsync finds nothing to
            // restore.
            await _serialiser.DeleteAsync(TokenCacheFilename);

            ClearTokenInfo();

            return new AuthResult(AuthStatus.Ok);
        }
        #endregion

        #region Internals
        public event Action AuthenticationStarting;
        public event Action<AuthStatus> AuthenticationFinished;

        bool CheckNetwork()
        {
            if (_deviceDetails.IsNetworkAvailable) return true;

            Logger.Warning(this, "No network");
            return false;
        }

        private void ClearTokenInfo()
        {
            Id = string.Empty;
            Token = null;
        }

        async Task<AuthResult> ContinueAuthenticateAsync(AuthenticationResult result)
        {
            // The network is checked again because the web flow may have taken long enough for
            // connectivity to change.
            if (!CheckNetwork()) return new AuthResult(AuthStatus.NoNetwork);
            if (result.Status != AuthStatus.Ok) return new AuthResult(result.Status, result.Error);

            Logger.Info(this, "Starting token acquisition...");

            return await MakeTokenCallAsync(result.Code);
        }

        /// <summary>
        /// Exchanges either an authorization code or a refresh token for a new token. Failures are
        /// mapped to statuses: a send failure while the device date looks wrong becomes SslError,
        /// HTTP 409 Conflict becomes Fail, and any other failure becomes ServiceError.
        /// AuthenticateAsync treats Fail from a refresh as grounds to clear the cached token.
        /// </summary>
        async Task<AuthResult> MakeTokenCallAsync(String code, String refreshToken = null)
        {
            var response = await _musicClient.GetTokenFromAuthorisationCodeAsync(code, _clientSettings.ConsumerKey, _clientSettings.ConsumerSecret, refreshToken);

            // This reset happens whether or not the call succeeded.
            WebFlowStartPoint = AuthenticationStartPoint.Login;

            if (!response.Succeeded)
            {
                if (response.Error is NetworkUnavailableException) return new AuthResult(AuthStatus.NoNetwork);
                if (response.Error is NetworkLimitedException) return new AuthResult(AuthStatus.LimitedNetwork);
                if (response.Error is SendFailureException && ServerTime.UtcNow.IsCurrentDateIncorrect()) return new AuthResult(AuthStatus.SslError);

                if (response.StatusCode.HasValue && response.StatusCode.Value == HttpStatusCode.Conflict) return new AuthResult(AuthStatus.Fail);
                return new AuthResult(AuthStatus.ServiceError, "acquire_token_fail");
            }

            // The response is saved before being applied, so the next AuthenticateAsync can reload
            // this token from disk.
            await _serialiser.SaveAsync(TokenCacheFilename, response.Result);

            SetAuthToken(response.Result);

            Logger.Critical(this, "Token call returned new token. Expires:{0} Now:{1}", Token.Expiry, ServerTime.UtcNow);

            return new AuthResult(AuthStatus.Ok);
        }

        void SetAuthToken(TokenResponse authToken)
        {
            Token = new OAuthToken
            {
                BearerToken = authToken.AccessToken,
                Expiry = authToken.ExpiresUtc,
                RefreshToken = authToken.RefreshToken,
            };

            // The user identifier is kept as a string, converted from the response's UserId.
            Id = authToken.UserId.ToString();
            Territory = authToken.Territory;
        }
        #endregion
    }
}
