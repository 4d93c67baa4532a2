/*
 * Fetches the service's terms-of-service URLs and records the account's terms acceptance on the
 * server, reporting outcomes as NoaErrorPrivate codes. FetchTermsUris first resolves a language
 * and country through SetLocale, which takes them from the session's profile, can fetch that
 * profile, and otherwise falls back to the current culture. FetchTermsUriFromServer then sends a
 * GET built by GetRestUri and stores the parsed TosUrls. UpdateTermsAcceptanceStatus makes sure
 * OAuth 1.0 tokens exist, POSTs the acceptance flag, and on success copies it into the session and
 * saves the session; without a valid session it first signs in again through
 * RefreshAccountAndAcceptTerms, which calls back into UpdateTermsAcceptanceStatus. The _country
 * and _language fields are shared, so SetLocale must run before a terms URL request is built.
 */
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Common;
using Nokia.Dormevo.Sdk.Data;
using Nokia.Noa.Sdk.Data.ProtocolSerializerClasses;
using Nokia.Dormevo.Sdk.Interface;
using Nokia.Dormevo.Sdk.Protocol;
using Nokia.Dormevo.Sdk.Utilities;
using System;
using System.Globalization;
using System.Threading.Tasks;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.HttpTransfer;


namespace Nokia.Dormevo.Sdk.Core
{
    internal class TermsOfServiceHandler : CoreHandler
    {
        #region Private Member Variables
        /// <summary>
        /// Locale pair written by SetLocale and read by GetRestUri for the lang and country query
        /// values; they keep their last values between calls.
        /// </summary>
        string _country;
        string _language;
        #endregion

        #region Internal Properties
        /// <summary>
        /// Cleared at the start of every FetchTermsUriFromServer call and replaced only by a parsed
        /// response, so it is null after a failed fetch.
        /// </summary>
        TosUrls _tosUrls;
        internal TosUrls TosUrls
        {
            get { return _tosUrls; }
        }
        #endregion Internal properties

        #region Internal methods
        /// <summary>
        /// Builds one of two endpoints on ClientConfiguration.ServerUrl, which must supply its own
        /// trailing slash because no separator is added. With fetchtermsUri false it is the
        /// signed-in account's terms resource; with true it is the service resource with query
        /// values, e.g. lang "en", country "GB" and format "html" give
        /// "?lang=en&amp;country=GB&amp;format=html".
        /// </summary>
        string GetRestUri(bool fetchtermsUri  = false, string _format = null)
        {
            if (fetchtermsUri == false)
            { 
                 // Used by the POST in UpdateTermsAcceptanceStatus, which reaches this only after
                 // its valid-session check.
                 return ClientConfiguration.ServerUrl + "rest/1.0/terms/" + ClientSession.Account.UserInfo.AccountId;
            }
            else 
            {
                return ClientConfiguration.ServerUrl + "rest/1.0/services/" + ClientConfiguration.ServiceId + "?lang=" + _language + "&country=" + _country + "&format=" + _format;
            }
            
        }
        #endregion

        #region TermsAcceptance

        #region Public methods
        /// <summary>
        /// The locale is resolved first because the request URL embeds it. forceProfileLocale lets
        /// SetLocale fetch the profile, refreshing the session if needed, before falling back to
        /// the device culture.
        /// </summary>
        internal async Task<NoaErrorPrivate> FetchTermsUris(TermsOfServiceUrlFormat format, bool forceProfileLocale = false)
        {
            Logger.Log(this, "Fetching Tos Url's");

            // The returned code is not checked; the emptiness test below decides whether to
            // continue, so values left from an earlier call can still be used.
            await SetLocale(forceProfileLocale);
            // An empty language or country would give an unusable query, so UnknownError is
            // returned and no request is made.
            if (string.IsNullOrEmpty(_language) || string.IsNullOrEmpty(_country))
            {
                return NoaErrorPrivate.UnknownError;
            }
            return await FetchTermsUriFromServer(format);
        }

        internal async Task<NoaErrorPrivate> FetchTermsUriFromServer(TermsOfServiceUrlFormat format)
        {
            #region Member variables
            var taskCompletionSource = new TaskCompletionSource<NoaErrorPrivate>();
            this._tosUrls = null;
            // Any format other than Html becomes "text" in the query.
            var responseFormat = (format == TermsOfServiceUrlFormat.Html) ? "html" : "text";
            var result = NoaErrorPrivate.UnknownError;
            #endregion Member Variables

            try
            {
                #region Build Request
                // Token information is null here, unlike the POST in UpdateTermsAcceptanceStatus,
                // which passes the account's tokens; the GET carries no body.
                var request = new OAuth10Request("GET", GetRestUri(true, responseFormat), null);
                request.CreateRequest<BaseSerializer>(null);
                #endregion Build Request
                Logger.Log(this, "Fetching Tos Url's Request Creation Complete");
                #region Initiate Request
                var networkManager = new NetworkManager();
                var response = await networkManager.InitiateRequest(request);
                #endregion Initiate Request
                Logger.Log(this, "Fetching Tos Url's Complete");
                // result starts as the transport's error code; the branches below may replace it.
                result = response.Error;

                #region Build Response
                // Response has NOT issues, proceed parsing.
                if (result == NoaErrorPrivate.Ok)
                {
                    try
                    {
                        _tosUrls = NoaResponse.ParseDCS<TosUrls>(response.Response);
                        // A parse that yields null is reported as UnknownError, so Ok is returned
                        // only together with a non-null TosUrls.
                        if (_tosUrls == null)
                        {
                            result = NoaErrorPrivate.UnknownError;
                        }
                        taskCompletionSource.SetResult(result);
                    }
                    catch (Exception exception)
                    {
                        Logger.Log(this, "Fetching Tos Url's Response Parsing Failed: " + exception.Message + Environment.NewLine + exception.StackTrace);
                        result = NoaErrorPrivate.UnknownError;
                        taskCompletionSource.SetResult(result);
                    }
                }
                // There was a issue in processing, Error property knows what went wrong.
                else
                {
                    // Response is not OK.
                    if (result == NoaErrorPrivate.ErrorInResponse)
                    {
                        // ErrorInResponse is collapsed to UnknownError; any other failure code,
                        // such as a network error, is returned unchanged.
                        result = NoaErrorPrivate.UnknownError;
                    }

                    // Client Secret and Client ID are null. So throw an exception from here.
                    else if (result == NoaErrorPrivate.InvalidClientConfiguration)
                    {
                        // InvalidClientConfiguration is returned as is rather than collapsed, so
                        // callers can tell a bad client setup from other failures.
                        taskCompletionSource.SetException(new NoaInternalException(NoaErrorPrivate.InvalidClientConfiguration));
                        return NoaErrorPrivate.InvalidClientConfiguration;
                    }
                    taskCompletionSource.SetResult(result);
                }
                #endregion Build Response
                #region Exception Handling
            }
            catch (Exception exception)
            {
                // Covers exceptions from building or sending the request; if one occurs before
                // response.Error is read, result is still the initial UnknownError.
                Logger.Log(this, "Failed to create Terms URI fetch request");
                Logger.Log(this, exception.Message + Environment.NewLine + exception.StackTrace);
                taskCompletionSource.SetResult(NoaErrorPrivate.UnknownError);
            }
            #endregion Exception Handling
            return result;
        }

        /// <summary>
        /// Returns Ok at once when the session already holds OAuth 1.0 parameters; otherwise the
        /// code from the token exchange is returned.
        /// </summary>
        internal async Task<NoaErrorPrivate> CheckForOAuthTokens()
        {
            if (ClientSession.HasValidOAuth10Params())
            {
                return NoaErrorPrivate.Ok;
            }
            var completionSource = new TaskCompletionSource<NoaErrorPrivate>();
            return await new TokenExchangeHandler(completionSource).GetOAuth10Tokens();
        }

        /// <summary>
        /// Sends the acceptance flag for the signed-in account and mirrors it locally. Without a
        /// valid session the work is handed to RefreshAccountAndAcceptTerms, which re-enters this
        /// method only after sign-in has produced a valid session.
        /// </summary>
        internal async Task<NoaErrorPrivate> UpdateTermsAcceptanceStatus(bool isTermsAccepted)
        {
            if(!ClientSession.HasValidSession())
            {
                Logger.Log(this, "UpdateTermsAcceptanceStatus: No valid session, start refresh. ");
                // With isTermsAccepted false this path sends no update; the sign-in code is
                // returned instead.
                return await RefreshAccountAndAcceptTerms(isTermsAccepted);
            }
            var taskCompletionSource = new TaskCompletionSource<NoaErrorPrivate>();
            var result = NoaErrorPrivate.UnknownError;

            #region Fetch OAuth 1.0 Tokens if there is no valid Session

            result = await CheckForOAuthTokens();
            if (result != NoaErrorPrivate.Ok)
            {
                // Disk and IO errors are set as an exception on the local completion source and
                // other codes as results, but the caller receives the same code either way.
                if (result == NoaErrorPrivate.DiskAccessDenied ||
                    result == NoaErrorPrivate.InsufficientDiskSpace ||
                   result == NoaErrorPrivate.GenericIOError)
                {
                    Logger.Log(this, "Terms acceptance failed while fetching oAuth10 tokens with " + result.ToString());
                    taskCompletionSource.SetException(new NoaInternalException(result));
                }
                else
                {
                    Logger.Log(this, "Terms acceptance failed while fetching oAuth10 tokens with " + result.ToString());
                    taskCompletionSource.SetResult(result);
                }
                return result;
            }
            #endregion

            try
            {
                #region Build Request
                // Signed with the account's token information; the body carries only the accepted
                // flag.
                var request = new OAuth10Request("POST", GetRestUri(false), ClientSession.Account.TokenInfo);
                request.CreateRequest<TermsUpdateRequest>(new TermsUpdateRequest(isTermsAccepted));
                #endregion Build Request
                #region Initiate Request
                var networkManager = new NetworkManager();
                var response = await networkManager.InitiateRequest(request);
                #endregion Initiate Request
                result = response.Error;

                #region Parse Response
                // Response has NOT issues, proceed parsing.
                if (result == NoaErrorPrivate.Ok)
                {
                    try
                    {
                        // Local terms state is updated only while a valid session exists;
                        // otherwise Ok is still reported because the server accepted the update.
                        if (ClientSession.HasValidSession())
                        {
                            if (ClientSession.Account.UserInfo.TermsInfo == null)
                            {
                                // Created when missing so the three flags below can be assigned.
                                ClientSession.Account.UserInfo.TermsInfo = new TermsInformation(false);
                            }

                            // One request covers all three agreements, so the general,
                            // service-specific and privacy flags always take the same value.
                            ClientSession.Account.UserInfo.TermsInfo.HasAcceptedTos = isTermsAccepted;
                            ClientSession.Account.UserInfo.TermsInfo.HasAcceptedServiceSpecificTos = isTermsAccepted;
                            ClientSession.Account.UserInfo.TermsInfo.HasAcceptedPrivacyPolicy = isTermsAccepted;

                            // Save the session details.
                            var saveSessionResult = SaveSessionDetails<NoaErrorPrivate>(ClientSession.Account, taskCompletionSource);
                            // SaveSessionDetails is given the completion source; when it returns
                            // false this method returns at once with result, which is Ok here from
                            // the server response.
                            if (!saveSessionResult)
                            {
                                return result;
                            }
                        }
                        taskCompletionSource.SetResult(NoaErrorPrivate.Ok);
                    }
                    catch(Exception)
                    {
                        result = NoaErrorPrivate.UnknownError;
                        taskCompletionSource.SetResult(result);
                    }
                }

                else
                {
                    // Response is not OK.
                    if (result == NoaErrorPrivate.ErrorInResponse)
                    {
                        // Same mapping as in FetchTermsUriFromServer: ErrorInResponse becomes
                        // UnknownError and other codes pass through.
                        result = NoaErrorPrivate.UnknownError;
                    }

                        // Client Secret and Client ID are null. So throw an exception from here.
                    else if (result == NoaErrorPrivate.InvalidClientConfiguration)
                    {
                        taskCompletionSource.SetException(new NoaInternalException(NoaErrorPrivate.InvalidClientConfiguration));
                        return NoaErrorPrivate.InvalidClientConfiguration;
                    }

                    // Stop processing
                    taskCompletionSource.SetResult(result);
     
                }
                #endregion parse Response

                #region Exception Handling
            }
            catch (Exception exception)
            {
                Logger.Log(this, "Failed to create Terms update status request");
                Logger.Log(this, exception.Message + Environment.NewLine + exception.StackTrace);
                taskCompletionSource.SetResult(NoaErrorPrivate.UnknownError);
            }
            #endregion exception Handling
            return result;
        }
        /// <summary>
        /// Without a stored refresh token it completes immediately with NotAuthorised when
        /// accepting or UnknownError when declining. With one, it starts a refresh-token sign-in
        /// and returns a task completed by the continuation below.
        /// </summary>
        private Task<NoaErrorPrivate> RefreshAccountAndAcceptTerms(bool isTermsAccepted)
        {
            TaskCompletionSource<NoaErrorPrivate> tosTaskCompletionSource = new TaskCompletionSource<NoaErrorPrivate>();
            TaskCompletionSource<NoaErrorPrivate> signInTaskCompletionSource = new TaskCompletionSource<NoaErrorPrivate>();

            var signInHandler = new SignInHandler(signInTaskCompletionSource);
            
            if (ClientSession.Account.TokenInfo != null && !string.IsNullOrEmpty(ClientSession.Account.TokenInfo.OAuth20RefreshToken))
            {
                var authenticationData = new AuthenticationData();
                if (ClientSession.Account.UserInfo != null)
                {
                    // The user name is passed only when user information exists; otherwise it
                    // stays at its default.
                    authenticationData.EmailOrUserName = ClientSession.Account.UserInfo.SignedInUserName;
                }
                Logger.Log(this, "RefreshAccountAndAcceptTerms: SignInWithRefreshToken");
                // Not awaited; the continuation below waits on the completion source handed to
                // SignInHandler.
                signInHandler.SignInWithRefreshToken(authenticationData);
                
            }
            else
            {
                if (isTermsAccepted)
                {
                    Logger.Log(this, "RefreshAccountAndAcceptTerms: Terms accepted - so sending not authorized");
                    return Task.FromResult(NoaErrorPrivate.NotAuthorised);
                }
                else
                {
                    Logger.Log(this, "RefreshAccountAndAcceptTerms: Terms not accepted - send unknown error");
                    return Task.FromResult(NoaErrorPrivate.UnknownError);
                }
            }
            // Four outcomes: valid session and accepting sends the update again and returns its
            // code; valid session and declining returns the sign-in code; invalid session and
            // accepting returns NetworkUnavailable or DeviceTimeOutOfSync unchanged and
            // NotAuthorised for anything else; invalid session and declining returns the sign-in
            // code.
            signInTaskCompletionSource.Task.ContinueWith((task) =>
            {
                Logger.Log(this, "RefreshAccountAndAcceptTerms: sign in result " + task.Result);
                if (ClientSession.HasValidSession())
                {
                    Logger.Log(this, "RefreshAccountAndAcceptTerms: Session is valid");
                    if (isTermsAccepted)
                    {
                        Logger.Log(this, "RefreshAccountAndAcceptTerms: terms accepted already, so sent update terms request");
                        // Re-entry is safe from looping here because the session was just found
                        // valid, so UpdateTermsAcceptanceStatus takes its request path.
                        UpdateTermsAcceptanceStatus(isTermsAccepted).ContinueWith((termsTask) =>
                        {
                            Logger.Log(this, "RefreshAccountAndAcceptTerms: terms request result = " + termsTask.Result);
                            tosTaskCompletionSource.SetResult(termsTask.Result);

                        });

                    }
                    else
                    {
                        tosTaskCompletionSource.SetResult(task.Result);
                    }
                }
                else
                {
                    Logger.Log(this, "RefreshAccountAndAcceptTerms: session is not valid");
                    var result = task.Result;
                    if (isTermsAccepted)
                    {
                        Logger.Log(this, "RefreshAccountAndAcceptTerms: terms already accepted");
                        // For example, a sign-in that fails with NetworkUnavailable is reported as
                        // NetworkUnavailable, while one failing with UnknownError is reported as
                        // NotAuthorised.
                        if (task.Result == NoaErrorPrivate.NetworkUnavailable || task.Result == NoaErrorPrivate.DeviceTimeOutOfSync)
                        {
                            Logger.Log(this, "RefreshAccountAndAcceptTerms: is basically a network or device time out of sync error. Propagate this to terms update screen");
                            result = task.Result;
                        }
                        else
                        {
                            Logger.Log(this, "RefreshAccountAndAcceptTerms: sending not authorized, actual result = " + task.Result);
                            result = NoaErrorPrivate.NotAuthorised;
                        }
                        
                    }
                    tosTaskCompletionSource.SetResult(result);
                }
            });
            return tosTaskCompletionSource.Task;

        }

        #endregion
        #endregion

        #region Locale

        /// <summary>
        /// Sources in priority order: the valid session's profile, then, when forced, a fetched
        /// profile, then the current culture. Values already set from an earlier call are kept when
        /// neither of the first two applies.
        /// </summary>
        private async Task<NoaErrorPrivate> SetLocale(bool forceProfileLocale = false)
        {
            TaskCompletionSource<NoaErrorPrivate> profileLocaleFetchTask = new TaskCompletionSource<NoaErrorPrivate>();
            if(ClientSession.HasValidSession() && ClientSession.Account.ProfileInfoPrivate != null)
            {
                _country = ClientSession.Account.ProfileInfoPrivate.Country;
                _language = ClientSession.Account.ProfileInfoPrivate.Language;
            }
            else if (forceProfileLocale)
            {
                ProfileInformation profileInfo = await GetProfileData(forceProfileLocale);

                if (profileInfo != null)
                {
                    _country = profileInfo.Country;
                    _language = profileInfo.Language;
                }
                else
                {
                    // Returns before the culture fallback, so the fields keep whatever values they
                    // held.
                    return NoaErrorPrivate.UnknownError;
                }
            }
            // Fallback when either value is missing: language is the culture's two-letter code and
            // country is the text after the first hyphen, defaulting to "GB". For example "fr-FR"
            // gives "fr" and "FR"; "fr" alone gives "fr" and "GB".
            if(string.IsNullOrEmpty(_country) || string.IsNullOrEmpty(_language))
            {
                _language = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                _country = "GB";

                if (CultureInfo.CurrentCulture.ToString().Contains("-"))
                {
                    _country = CultureInfo.CurrentCulture.ToString().Split(new[] { "-" }, StringSplitOptions.None)[1];
                }
            }
            return NoaErrorPrivate.Ok;
        }

        /// <summary>
        /// Returns the session's profile, fetching it when forced and missing. Without a valid
        /// session but with an account, a forced call first signs in again and fetches the profile
        /// only if that returns Ok; in all other cases null is returned.
        /// </summary>
        private async Task<ProfileInformation> GetProfileData(bool forceProfileLocale)
        {
            ProfileInformation profile = null;
            if (ClientSession.HasValidSession())
            {
                // The profile the account holds; it is fetched below when missing.
                profile = ClientSession.Account.ProfileInfoPrivate;
                if (forceProfileLocale && profile == null)
                {
                    var profileHandler = new ProfileHandler(new TaskCompletionSource<NoaErrorPrivate>());
                    // The fetch result is not checked; the profile is read back from the session,
                    // so it is null if the fetch stored none.
                    await profileHandler.FetchProfileInfo(true);
                    profile = ClientSession.Account.ProfileInfoPrivate;
                }
            }
            else if (forceProfileLocale && ClientSession.Account != null)
            {
                // Passing false means only the refresh sign-in runs; no terms update is sent on
                // this path.
                var termsStatusFetch = await RefreshAccountAndAcceptTerms(false);
                if (termsStatusFetch == NoaErrorPrivate.Ok)
                {
                    var profileHandler = new ProfileHandler(new TaskCompletionSource<NoaErrorPrivate>());
                    await profileHandler.FetchProfileInfo(true);
                    profile = ClientSession.Account.ProfileInfoPrivate;
                }
            }
            return profile;
        }
        #endregion
    }
}
