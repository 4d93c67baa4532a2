/*
 * Signs a user in with an OAuth authorization code. A token cached on disk is tried first and
 * refreshed when it is about to expire. Otherwise the engine builds a login URL, hands it to an
 * IAuthenticationBroker, and exchanges the returned code for a token through IMusicClient. Every
 * successful token call saves the token response to one file, which AuthenticateAsync reads and
 * SignOutAsync deletes. Callers set WebFlowStartPoint to choose sign-up or login; it is reset to
 * Login after each token call and after any broker result other than Ok. Events report the start
 * of the web flow, a non-Ok finish, and a native Facebook or Google choice.
 */
using System;
using System.Threading.Tasks;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Timers;
using Nokia.Music.Private.Settings;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Internal.Authorization;
using Nokia.Music;
using ServerTime = GarvaTo.Features.Utilities.Timers.ServerTime;

namespace GarvaTo.Features.Account.Authentication
{
    public sealed class AuthenticationEngine : IAuthenticationEngine
    {
        /// <summary>
        /// Placeholders in order are login URL, signup flag, scope, response type, consumer key,
        /// session id, country code, device id and connection type. The signup argument is a bool,
        /// so string.Format writes True or False.
        /// </summary>
        private const string AuthUrlFormat = "{0}?signup={1}&scope={2}&response_type={3}&client_id={4}&sessionid={5}&territory={6}&deviceid={7}&connection={8}";
        private const string RequestScope = "all";
        private const string ResponseType = "code";
        /// <summary>
        /// Holds the last successful TokenResponse. It is written by MakeTokenCallAsync, read at
        /// the start of AuthenticateAsync and deleted by SignOutAsync.
        /// </summary>
        private const string TokenCacheFilename = "AuthenticatedUser.dat";

        private readonly IMusicClient _musicClient;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IAuthenticationBroker _authenticationBroker;
        /// <summary>
        /// Assigned with an 'as' cast, so it is null unless the supplied FirstPartyClientSettings
        /// object is also a ClientSettings.
        /// </summary>
        private readonly ClientSettings _clientSettings;
        private readonly ISerialiser _serialiser;
        private readonly IAnalyticsProperties _analyticsProperties;

        public event Action AuthenticationStarting;

        public event Action<AuthStatus> AuthenticationFinished;

        public event Action<GarvaTo.Features.UserHistory.Schema.NavigationControl> NativeSigninChosen;

        public AuthenticationEngine(IMusicClient musicClient, IDeviceDetails deviceDetails, IAuthenticationBroker authenticationBroker, FirstPartyClientSettings clientSettings, ISerialiser serialiser, IAnalyticsProperties analyticsProperties)
        {
            _musicClient = musicClient;
            _deviceDetails = deviceDetails;
            _authenticationBroker = authenticationBroker;
            // Subscribed once in the constructor, so native provider choices made in the broker
            // reach NativeSigninChosen for the engine's lifetime.
            _authenticationBroker.NativeSignInStarted += AuthenticationBrokerNativeSignInStarted;
            _clientSettings = clientSettings as ClientSettings;
            _serialiser = serialiser;
            _analyticsProperties = analyticsProperties;
        }

        /// <summary>
        /// Only Facebook and Google map to a navigation control; any other provider value raises
        /// nothing.
        /// </summary>
        private void AuthenticationBrokerNativeSignInStarted(object sender, NativeSignInProvider provider)
        {
            if (provider == NativeSignInProvider.Facebook)
            {
                RaiseNativeSignInChosen(GarvaTo.Features.UserHistory.Schema.NavigationControl.Facebookbutton);
            }

            if (provider == NativeSignInProvider.Google)
            {
                RaiseNativeSignInChosen(GarvaTo.Features.UserHistory.Schema.NavigationControl.Googlebutton);
            }
        }

        private void RaiseNativeSignInChosen(GarvaTo.Features.UserHistory.Schema.NavigationControl navControl)
        {
            // The delegate is copied to a local, so a handler removed between the null check and
            // the call cannot cause a null invocation.
            var handler = NativeSigninChosen;
            if (handler != null)
            {
                handler(navControl);
            }
        }

        /// <summary>
        /// The public setter is the only way in; it defaults to Login, the enum's first member, and
        /// decides the signup flag in the login URL.
        /// </summary>
        public AuthenticationStartPoint WebFlowStartPoint { private get; set; }

        public async Task<AuthResult> AuthenticateAsync(bool silent)
        {
            Logger.Info(this, "Starting sign-in flow. Silent:{0}", silent);
            // When no cached token is found, the flow skips the refresh logic and goes to the
            // silent check below.
            var cachedToken = await _serialiser.LoadAsync<TokenResponse>(TokenCacheFilename);

            if (cachedToken != null)
            {
                // CheckTokenRefreshAsync returns Fail when there is no refresh token, Cancelled
                // when the cached token is not near expiry, and otherwise the result of a refresh
                // call.
                AuthResult refreshResult = await CheckTokenRefreshAsync(cachedToken.UserId.ToString(), CreateToken(cachedToken));

                // Fail also covers a refresh that got HTTP 409. A silent caller then gets
                // ServiceError with silent_refresh_failed, while an interactive caller falls
                // through to the web flow.
                if (refreshResult.Status == AuthStatus.Fail)
                {
                    Logger.Error(this, "Silent signin could not refresh to a valid token: Expires:{0:s} Now:{1:s}", cachedToken.ExpiresUtc, ServerTime.UtcNow);
                    if (silent)
                    {
                        return new AuthResult(AuthStatus.ServiceError, "silent_refresh_failed");
                    }
                }
                else if (refreshResult.Status == AuthStatus.Ok || refreshResult.Status == AuthStatus.Cancelled)
                {
                    // Ok means a fresh token came back, and Cancelled means the cached token was
                    // returned unchanged; both are reported to the caller as Ok.
                    Logger.Critical(this, "Silent signin found a valid token. Expires:{0:s} Now:{1:s}", refreshResult.Token.Expiry, ServerTime.UtcNow);
                    return new AuthResult(AuthStatus.Ok, refreshResult.Id, refreshResult.Token);
                }
                else
                {
                    // Other refresh outcomes, such as NoNetwork or ServiceError, still hand back
                    // the cached token as Ok, even though it is near expiry.
                    Logger.Info(this, "Silent signin found a token that could not be refreshed due to non-fail reason: {0}", refreshResult.Status);
                    return new AuthResult(AuthStatus.Ok, cachedToken.UserId.ToString(), CreateToken(cachedToken));
                }
            }
            else
            {
                // Without a cached token, a silent request stops here; only interactive requests
                // reach the network check and the broker.
                if (silent)
                {
                    return new AuthResult(AuthStatus.Fail, "silent_no_cached_token");
                }
            }

            if (!CheckNetwork())
            {
                return new AuthResult(AuthStatus.NoNetwork);
            }

            // Example: with WebFlowStartPoint set to SignUp, the query carries signup=True; the
            // connection enum name is lower-cased before it is inserted.
            string authRequestUri = string.Format(
                AuthUrlFormat,
                _clientSettings.AuthLoginUrl,
                WebFlowStartPoint == AuthenticationStartPoint.SignUp,
                RequestScope,
                ResponseType,
                _clientSettings.ConsumerKey,
                _analyticsProperties.SessionId,
                _clientSettings.CountryCode,
                _deviceDetails.DeviceIdentifier,
                _deviceDetails.NetworkConnectionType.ToString().ToLowerInvariant());

            // Raised only once the cache and network checks have passed and the broker is about to
            // run.
            var handler = AuthenticationStarting;
            if (handler != null)
            {
                handler();
            }

            var result = await _authenticationBroker.AuthenticateAsync(authRequestUri, _clientSettings.AuthRedirectUrl);
            switch (result.Status)
            {
                // Only Ok goes on to exchange the code. Its early return skips the reset and
                // AuthenticationFinished below, and MakeTokenCallAsync does its own reset.
                case AuthStatus.Ok:
                    return await ContinueAuthenticateAsync(result);

                case AuthStatus.External:
                    Logger.Debug(this, "Farming off to the OS for an external process...");
                    break;

                case AuthStatus.Fail:
                    Logger.Error(this, "Non OK status: {0}", result.ErrorCode);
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
                // Any status without a case here, such as ServiceError, Disallowed or the values
                // 13 and 15, throws instead of being returned.
                default:
                    throw new ArgumentException("Unknown AuthStatus");
            }

            WebFlowStartPoint = AuthenticationStartPoint.Login;

            var eventHandler = AuthenticationFinished;
            if (eventHandler != null)
            {
                eventHandler(result.Status);
            }
            // The broker's error code is passed through; its authorization code is not.
            return new AuthResult(result.Status, result.ErrorCode);
        }

        public async Task<AuthResult> CheckTokenRefreshAsync(string userId, OAuthToken token)
        {
            if (token == null || string.IsNullOrEmpty(token.RefreshToken))
            {
                return new AuthResult(AuthStatus.Fail);
            }

            // Cancelled here means that no refresh was needed, not that the user cancelled;
            // AuthenticateAsync treats it as success.
            if (!token.IsAboutToExpire)
            {
                return new AuthResult(AuthStatus.Cancelled, userId, token);
            }

            Logger.Critical(this, "Refreshing token Expires:{0:s}", token.Expiry);
            // The userId argument is not passed on; a refreshed result takes its id from the new
            // token response.
            return await MakeTokenCallAsync(null, token.RefreshToken);
        }

        public async Task<AuthResult> SignOutAsync()
        {
            // Only the cached token file is removed, and the result is Ok whatever happened to the
            // file.
            await _serialiser.DeleteAsync(TokenCacheFilename);
            return new AuthResult(AuthStatus.Ok);
        }

        private bool CheckNetwork()
        {
            if (_deviceDetails.IsNetworkAvailable)
            {
                return true;
            }

            Logger.Warning(this, "No network");
            return false;
        }

        private async Task<AuthResult> ContinueAuthenticateAsync(AuthenticationResult result)
        {
            // The network is checked again after the broker flow, before the token request is
            // sent.
            if (!CheckNetwork())
            {
                return new AuthResult(AuthStatus.NoNetwork);
            }

            if (result.Status != AuthStatus.Ok)
            {
                return new AuthResult(result.Status, result.ErrorCode);
            }

            Logger.Info(this, "Starting token acquisition...");
            return await MakeTokenCallAsync(result.Code);
        }

        private async Task<AuthResult> MakeTokenCallAsync(string code, string refreshToken = null)
        {
            // Called with a code and no refresh token after the web flow, or with a null code and
            // the refresh token from CheckTokenRefreshAsync.
            var response = await _musicClient.GetTokenFromAuthorisationCodeAsync(code, _clientSettings.ConsumerKey, _clientSettings.ConsumerSecret, refreshToken);
            // Reset before the outcome is known, so failed calls also return the next web flow to
            // Login.
            WebFlowStartPoint = AuthenticationStartPoint.Login;

            // Errors map in this order: no network, limited network, a send failure while the
            // device date looks wrong (SslError), HTTP 409 (Fail), and anything else (ServiceError
            // with acquire_token_fail).
            if (!response.Succeeded)
            {
                if (response.Error is NetworkUnavailableException)
                {
                    return new AuthResult(AuthStatus.NoNetwork);
                }

                if (response.Error is NetworkLimitedException)
                {
                    return new AuthResult(AuthStatus.LimitedNetwork);
                }

                // A send failure while the date looks correct is not an SslError; it falls through
                // to ServiceError.
                if (response.Error is SendFailureException && SslExtensions.IsCurrentDateIncorrect(ServerTime.UtcNow))
                {
                    return new AuthResult(AuthStatus.SslError);
                }

                if (response.StatusCode.HasValue)
                {
                    // Conflict becomes Fail. In AuthenticateAsync this makes a silent refresh
                    // return silent_refresh_failed and an interactive one restart the web flow.
                    if (response.StatusCode.Value == System.Net.HttpStatusCode.Conflict)
                    {
                        return new AuthResult(AuthStatus.Fail);
                    }
                }

                return new AuthResult(AuthStatus.ServiceError, "acquire_token_fail");
            }

            // Saved before the result is built, overwriting any earlier token, so the next
            // AuthenticateAsync finds this token in the cache.
            await _serialiser.SaveAsync(TokenCacheFilename, response.Result);
            OAuthToken token = CreateToken(response.Result);

            Logger.Critical(this, "Token call returned new token. Expires:{0} Now:{1}", token.Expiry, ServerTime.UtcNow);

            return new AuthResult(AuthStatus.Ok, response.Result.UserId.ToString(), token);
        }

        /// <summary>
        /// Copies only the access token, expiry and refresh token; the user id stays on the
        /// TokenResponse and is turned into a string separately.
        /// </summary>
        private OAuthToken CreateToken(TokenResponse response)
        {
            return new OAuthToken
            {
                BearerToken = response.AccessToken,
                Expiry = response.ExpiresUtc,
                RefreshToken = response.RefreshToken
            };
        }
    }
}
