/*
 * Exchanges an account's OAuth 1.0 token for OAuth 2.0 tokens, or the reverse, by sending a signed
 * GET request to the server's token endpoint. It then copies the returned token and user fields
 * into the account and into ClientSession.Account. The exchange methods are async void, so callers
 * learn the outcome only through the TaskCompletionSource given to the constructor: a
 * NoaErrorPrivate result, or an exception carrying InvalidClientConfiguration. GetOAuth10Tokens
 * runs the 2.0-to-1.0 exchange for the current session account and forwards that source's outcome,
 * including the exception's error code, to a fresh task. When terms are not accepted, a profile
 * fetch starts instead of a session save.
 */
using Nokia.Noa.Sdk.Common;
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.ProtocolSerializerClasses;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using System;
using System.Threading.Tasks;
using Nokia.Noa.Sdk.HttpTransfer;
using HttpResponseCompleteEventArgs = Nokia.Noa.Sdk.HttpTransfer.HttpResponseCompleteEventArgs;

namespace Nokia.Noa.Sdk.Core
{
    /// <summary>
    /// Token Exchange - OAuth 1.0 & OAuth 2.0
    /// This class holds the logic to exchange fresh OAuth 1.0 tokens with Oauth 2.0 and vice versa
    /// </summary>
    internal class TokenExchangeHandler : CoreHandler
    {
        /// <summary>
        /// Shared by every exchange started on this instance. A TaskCompletionSource completes only
        /// once, and a second SetResult on it throws, so each instance reports one exchange
        /// outcome.
        /// </summary>
        private TaskCompletionSource<NoaErrorPrivate> _tokenExchangeTask;

        #region Constructor

        /// <summary>
        /// The caller keeps the same source so it can observe the result set by the exchange
        /// methods.
        /// </summary>
        internal TokenExchangeHandler(TaskCompletionSource<NoaErrorPrivate> tokenExchangeTask)
        {
            _tokenExchangeTask = tokenExchangeTask;
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// Returns the Rest uri to perform the token exchange
        /// </summary>
        /// <param name="isoAuth20WithoAuth10Exchange">Indicates OAuth 1.0 to 2.0 or OAuth 2.0 to 1.0</param>
        /// <param name="account">Account</param>
        /// <returns>Rest uri</returns>
        private string GetRestUri(bool isoAuth20WithoAuth10Exchange, Account account)
        {
            // True builds the 2.0-to-1.0 URI with the OAuth 2.0 access token in the path. False
            // builds the 1.0-to-2.0 URI with the OAuth 1.0 token followed by "/oauth20". For token
            // "abc" that gives ServerUrl + "rest/1.0/tokens/abc/oauth20". Tokens are concatenated
            // as they are, and ServerUrl is expected to end where "rest" can follow directly.
            if (isoAuth20WithoAuth10Exchange)
            {
                return ClientConfiguration.ServerUrl + "rest/1.0/tokens/" + account.TokenInfo.OAuth20Token;
            }

            return ClientConfiguration.ServerUrl + "rest/1.0/tokens/" + account.TokenInfo.OAuth10Token + "/oauth20";
        }

        /// <summary>
        /// Updates Nokia.Noa.Sdk.Core.TokenExchangeHandler.Account object with OAuth 2.0 Token Values
        /// </summary>
        /// <param name="oAuth10To20ExchangeResponse">OAuth 1.0 to 2.0 Exchange response</param>
        /// <param name="account">Account</param>
        /// <returns>Account if success, else null</returns>
        internal Account UpdateAccountWithOAuth2TokenValues(Account account, string oAuth10To20ExchangeResponse)
        {
            try
            {
                // A parse failure, or a null TokenInfo on the account, lands in the catch below
                // and yields null. The callers turn that null into UnknownError.
                OAuth20TokenExchangeResponse oAuth20Response = NoaResponse.ParseDCS<OAuth20TokenExchangeResponse>(oAuth10To20ExchangeResponse);

                account.TokenInfo.OAuth20Token = oAuth20Response.AccessToken;
                account.TokenInfo.OAuth20RefreshToken = oAuth20Response.RefreshToken;

                // Only the access and refresh tokens are read from the response, so expiry and
                // time-to-live are carried over from the OAuth 1.0 values.
                account.TokenInfo.OAuth20TokenExpiry = account.TokenInfo.OAuth10TokenExpiry;
                account.TokenInfo.OAuth20TimeToLive = account.TokenInfo.OAuth10TimeToLive;
            }
            catch
            {
                account = null;
            }

            // On success this is the same object that was passed in, not a copy, so callers that
            // store it alias the caller's account.
            return account;
        }

        /// <summary>
        /// Fetches user Profile information
        /// </summary>
        private void FetchProfile()
        {
            // FetchProfileInfo is called and not awaited here, so its outcome does not reach the
            // exchange result.
            ProfileHandler profileHandler = new ProfileHandler(null);
            profileHandler.FetchProfileInfo(true);
        }

        #endregion Private Methods

        #region Internal Methods

        /// <summary>
        /// Method to execute OAuth 1.0 to OAuth 2.0 token exchange
        /// </summary>
        /// <param name="account">account to exchange</param>
        /// <param name="authData">authentication credentials</param>
        /// <param name="saveSession">flag to save session</param>
        internal async void ExchangeOAuth10WithOAuth20Token(Account account, AuthenticationData authData, bool saveSession = true)
        {
            // Create Request
            OAuth10Request request = null;
            HttpResponseCompleteEventArgs httpEventArgs;
            NoaErrorPrivate errorCode;

            try
            {
                Logger.Log(this, "Start : OAuthExchange1.0to2.0 Request Creation");
                // Both exchange directions sign the request as OAuth 1.0 with the account's
                // TokenInfo; only the URI differs.
                request = new OAuth10Request("GET", GetRestUri(false, account), account.TokenInfo);
                request.CreateRequest<BaseSerializer>(null);
                Logger.Log(this, "Finish : OAuthExchange1.0to2.0 Request Creation");
                // Any exception from request creation or the network call is caught below and
                // reported as UnknownError.
                httpEventArgs = await new NetworkManager().InitiateRequest(request);
                errorCode = httpEventArgs.Error;
                Logger.Log(this, "Finish : OAuthExchange1.0to2.0 Network Call");

                if (errorCode == NoaErrorPrivate.NoError)
                {
                    // UpdateAccountWithOAuth2TokenValues returns the passed account or null, so on
                    // success ClientSession.Account and account are the same object.
                    ClientSession.Account = UpdateAccountWithOAuth2TokenValues(account, httpEventArgs.Response);

                    if (ClientSession.Account == null)
                    {
                        errorCode = NoaErrorPrivate.UnknownError;
                    }
                    else
                    {
                        // Because both names refer to one object, this assignment stores the
                        // server timestamp once on that shared UserInfo.
                        account.UserInfo.LastSignInTimestamp = ClientSession.Account.UserInfo.LastSignInTimestamp = httpEventArgs.ServerTimestamp;
                        // An explicit user name in authData wins. Otherwise the session's existing
                        // name is kept, which here is the account's own value.
                        if (String.IsNullOrEmpty(authData.EmailOrUserName))
                        {
                            if (!String.IsNullOrEmpty(ClientSession.Account.UserInfo.SignedInUserName))
                            {
                                account.UserInfo.SignedInUserName = ClientSession.Account.UserInfo.SignedInUserName;
                            }
                        }
                        else
                        {
                            account.UserInfo.SignedInUserName = authData.EmailOrUserName;
                        }

                        // The terms check replaces NoError. Every code other than TermsNotAccepted
                        // goes on to the optional session save and is then reported as the result.
                        errorCode = NoaUtility.CheckTermsStatus(account.UserInfo.TermsInfo);

                        // With terms not accepted, the session is not saved, a profile fetch
                        // starts, and TermsNotAccepted becomes the result.
                        if (errorCode == NoaErrorPrivate.TermsNotAccepted)
                        {
                            FetchProfile();
                        }
                        else if (saveSession && !SaveSessionDetails(account, _tokenExchangeTask))
                        {
                            // The completion source was passed to SaveSessionDetails, and this
                            // method sets no result on this path.
                            return;
                        }
                    }
                }
                else if (errorCode == NoaErrorPrivate.ErrorInResponse)
                {
                    // The server answered with an error body. It is parsed as an OAuth 2.0 error
                    // and mapped to a NoaErrorPrivate; an unparseable body becomes UnknownError.
                    var errorResponse = ErrorResponse.ParseOAuth20ErrorResponse(httpEventArgs.Response);

                    if (errorResponse != null)
                    {
                        errorCode = errorResponse.MapErrorCodeToNoaErrorPrivate();
                    }
                    else
                    {
                        errorCode = NoaErrorPrivate.UnknownError;
                    }

                    // Every failed exchange clears the session account.
                    ClientSession.Account = null;
                }
                else if (errorCode == NoaErrorPrivate.InvalidClientConfiguration)
                {
                    // This is the only outcome delivered as an exception rather than a result.
                    // GetOAuth10Tokens unwraps it back into an error code.
                    _tokenExchangeTask.SetException(new NoaInternalException(NoaErrorPrivate.InvalidClientConfiguration));
                    return;
                }
                else
                {
                    ClientSession.Account = null;
                }
                // The single completion point for every branch that did not return early.
                _tokenExchangeTask.SetResult(errorCode);
            }
            catch (Exception ex)
            {
                Logger.Log(this, "Failed to create OAuth1.0 to OAuth2.0 exchange request");
                Logger.Log(this, ex.Message + Environment.NewLine + ex.StackTrace);
                // Any exception, including a null authData or account, is reported as
                // UnknownError.
                _tokenExchangeTask.SetResult(NoaErrorPrivate.UnknownError);
            }
        }

        /// <summary>
        /// Method to execute OAuth 2.0 to OAuth 1.0 token exchange
        /// </summary>
        /// <param name="acc">account to exchange</param>
        /// <param name="authData">authentication credentials</param>
        /// <param name="saveSession">flag to save session</param>
        internal async void ExchangeOAuth20WithOAuth10Token(Account acc, AuthenticationData authData, bool saveSession = true)
        {
            OAuth10Request request = null;
            HttpResponseCompleteEventArgs httpEventArgs;
            NoaErrorPrivate errorCode;

            try
            {
                Logger.Log(this, "Start : OAuthExchange2.0to1.0 Request Creation");
                // Uses the OAuth 2.0 access token in the path, as built by GetRestUri(true, ...).
                request = new OAuth10Request("GET", GetRestUri(true, acc), acc.TokenInfo);
                request.CreateRequest<BaseSerializer>(null);
                Logger.Log(this, "Finish : OAuthExchange2.0to1.0 Request Creation");
                httpEventArgs = await new NetworkManager().InitiateRequest(request);
                errorCode = httpEventArgs.Error;

                if (errorCode == NoaErrorPrivate.NoError)
                {
                    try
                    {
                        // The response carries user info and fresh OAuth 1.0 token fields. Any
                        // failure from here to the session save ends in the inner catch as
                        // UnknownError.
                        TokenInfoResponse response = NoaResponse.ParseDCS<TokenInfoResponse>(httpEventArgs.Response);

                        // The response's UserInfo replaces the account's UserInfo wholesale. Terms
                        // info is carried over first so the terms check below runs on the values
                        // the account already had.
                        response.UserInfo.TermsInfo = acc.UserInfo.TermsInfo;
                        // Replacing UserInfo drops the previous SignedInUserName. GetOAuth10Tokens
                        // therefore passes that name in authData so it is written back below.
                        acc.UserInfo = response.UserInfo;
                        acc.UserInfo.LastSignInTimestamp = httpEventArgs.ServerTimestamp;
                        if (String.IsNullOrEmpty(authData.EmailOrUserName))
                        {
                            // This reads ClientSession.Account, not acc. When they are the same
                            // object, it already sees the replaced UserInfo. A null session
                            // account throws here and yields UnknownError.
                            if (!String.IsNullOrEmpty(ClientSession.Account.UserInfo.SignedInUserName))
                            {
                                acc.UserInfo.SignedInUserName = ClientSession.Account.UserInfo.SignedInUserName;
                            }
                        }
                        else
                        {
                            acc.UserInfo.SignedInUserName = authData.EmailOrUserName;
                        }

                        // Only the OAuth 1.0 fields are copied; the account's OAuth 2.0 tokens are
                        // left as they were.
                        acc.TokenInfo.OAuth10Token = response.TokenInfo.OAuth10Token;
                        acc.TokenInfo.OAuth10TimeToLive = response.TokenInfo.OAuth10TimeToLive;
                        acc.TokenInfo.OAuth10TokenExpiry = response.TokenInfo.OAuth10TokenExpiry;
                        acc.TokenInfo.OAuth10TokenSecret = response.TokenInfo.OAuth10TokenSecret;

                        ClientSession.Account = acc;

                        errorCode = NoaUtility.CheckTermsStatus(acc.UserInfo.TermsInfo);

                        if (errorCode == NoaErrorPrivate.TermsNotAccepted)
                        {
                            FetchProfile();
                        }
                        else if (saveSession && !SaveSessionDetails(acc, _tokenExchangeTask))
                        {
                            return;
                        }

                    }
                    catch (Exception)
                    {
                        // On this path ClientSession.Account is not cleared, so it may already
                        // hold the updated acc.
                        errorCode = NoaErrorPrivate.UnknownError;
                    }
                }
                else if (errorCode == NoaErrorPrivate.ErrorInResponse)
                {
                    var errorResponse = ErrorResponse.ParseOAuth20ErrorResponse(httpEventArgs.Response);

                    if (errorResponse != null)
                    {
                        errorCode = errorResponse.MapErrorCodeToNoaErrorPrivate();
                    }
                    else
                    {
                        errorCode = NoaErrorPrivate.UnknownError;
                    }

                    ClientSession.Account = null;
                }
                else if (errorCode == NoaErrorPrivate.InvalidClientConfiguration)
                {
                    _tokenExchangeTask.SetException(new NoaInternalException(NoaErrorPrivate.InvalidClientConfiguration));
                    return;
                }
                else
                {
                    ClientSession.Account = null;
                }
                _tokenExchangeTask.SetResult(errorCode);
                // Written only after the result has been set, and never on the early-return paths.
                Logger.Log(this, "Start : OAuthExchange2.0to1.0 Network Call");
            }
            catch (Exception ex)
            {
                Logger.Log(this, "Failed to create OAuth2.0 to OAuth1.0 exchange request");
                Logger.Log(this, ex.Message + Environment.NewLine + ex.StackTrace);
                _tokenExchangeTask.SetResult(NoaErrorPrivate.UnknownError);
            }
        }

        /// <summary>
        /// Fetches new OAuth 1.0 tokens in case existing ones are expired or invalid
        /// </summary>
        /// <returns>task to indicate the result of the operation</returns>
        internal Task<NoaErrorPrivate> GetOAuth10Tokens()
        {
            // Starts empty, so EmailOrUserName stays null unless the session has a signed-in name.
            // In that case the exchange keeps whatever name the session account holds.
            AuthenticationData auth = new AuthenticationData();
            // A separate task for this call that mirrors the outcome of the shared completion
            // source.
            var retTask = new TaskCompletionSource<NoaErrorPrivate>();
            if (_tokenExchangeTask != null)
            {
                // On success the result is forwarded as it is. A faulted source makes task.Result
                // throw an AggregateException, whose inner NoaInternalException supplies the error
                // code. Without a shared source, no continuation is attached here.
                _tokenExchangeTask.Task.ContinueWith((task) =>
                    {
                        try
                        {
                            retTask.SetResult(task.Result);
                        }
                        catch (AggregateException ae)
                        {
                            retTask.SetResult((ae.InnerException as NoaInternalException).Error);
                        }
                    });
            }
            // These checks only log. The exchange below runs in every case, and a null account
            // makes it fail with UnknownError.
            if (ClientSession.Account != null)
            {
                if (ClientSession.Account.UserInfo != null)
                {
                    if (!String.IsNullOrEmpty(ClientSession.Account.UserInfo.SignedInUserName))
                    {
                        // Passed so the exchange can restore the name after it replaces the
                        // account's UserInfo.
                        auth.EmailOrUserName = ClientSession.Account.UserInfo.SignedInUserName;
                    }
                    else
                    {
                        Logger.Log(this, "GetOAuth10Tokens failed: SignedInUserName empty");
                    }
                }
                else
                {
                    Logger.Log(this, "GetOAuth10Tokens failed: UserInfo null");
                }
            }
            else
            {
                Logger.Log(this, "GetOAuth10Tokens failed: Account null");
            }

            // Not awaited, because the method is async void. Its outcome reaches the returned task
            // only through the continuation above. saveSession takes its default, true.
            ExchangeOAuth20WithOAuth10Token(ClientSession.Account, auth);

            return retTask.Task;
        }

        /// <summary>
        /// Execute the OAuth 1.0 to OAuth2.0 exchange during the sign up
        /// </summary>
        /// <param name="account">The newly signed up account</param>
        /// <param name="registrationData">Registration data for fetching the email id if email authentication type was selected</param>
        internal async void ExchangeOAuth10WithOAuth20Token(Account account, RegistrationData registrationData)
        {
            #region Create Request
            OAuth10Request request = null;
            HttpResponseCompleteEventArgs httpEventArgs;
            NoaErrorPrivate errorCode;

            try
            {
                Logger.Log(this, "Start : OAuthExchange1.0to2.0 Request Creation");
                // The sign-up flow mirrors the sign-in 1.0-to-2.0 exchange. It differs in where
                // the user name comes from and in always saving the session.
                request = new OAuth10Request("GET", GetRestUri(false, account), account.TokenInfo);
                request.CreateRequest<BaseSerializer>(null);
                Logger.Log(this, "Finish : OAuthExchange1.0to2.0 Request Creation");
                httpEventArgs = await new NetworkManager().InitiateRequest(request);
                errorCode = httpEventArgs.Error;
                Logger.Log(this, "Finish : OAuthExchange1.0to2.0 Network Call");
                if (errorCode == NoaErrorPrivate.NoError)
                {
                    // As in the sign-in overload, success leaves ClientSession.Account referring
                    // to the same object as account.
                    ClientSession.Account = UpdateAccountWithOAuth2TokenValues(account, httpEventArgs.Response);

                    if (ClientSession.Account == null)
                    {
                        errorCode = NoaErrorPrivate.UnknownError;
                    }
                    else
                    {
                        account.UserInfo.LastSignInTimestamp = ClientSession.Account.UserInfo.LastSignInTimestamp = httpEventArgs.ServerTimestamp;
                        // A user name entered at registration takes precedence over the name
                        // already held by the account.
                        if (String.IsNullOrEmpty(registrationData.UserDataFields.EmailOrUserName))
                        {
                            if (!String.IsNullOrEmpty(ClientSession.Account.UserInfo.SignedInUserName))
                            {
                                account.UserInfo.SignedInUserName = ClientSession.Account.UserInfo.SignedInUserName;
                            }
                        }
                        else
                        {
                            account.UserInfo.SignedInUserName = registrationData.UserDataFields.EmailOrUserName;
                        }

                        // Terms are checked on the newly registered account's TermsInfo.
                        // TermsNotAccepted leads to a profile fetch instead of a save.
                        errorCode = NoaUtility.CheckTermsStatus(account.UserInfo.TermsInfo);
                        if (errorCode == NoaErrorPrivate.TermsNotAccepted)
                        {
                            FetchProfile();
                        }
                        else if (!SaveSessionDetails(account, _tokenExchangeTask))
                        {
                            // The session save is not optional here. When it fails, the source was
                            // given to SaveSessionDetails, and no result is set by this method.
                            return;
                        }
                    }
                }
                else if (errorCode == NoaErrorPrivate.ErrorInResponse)
                {
                    // An error body is mapped to a NoaErrorPrivate, or to UnknownError when it
                    // cannot be parsed.
                    var errorResponse = ErrorResponse.ParseOAuth20ErrorResponse(httpEventArgs.Response);

                    if (errorResponse != null)
                    {
                        errorCode = errorResponse.MapErrorCodeToNoaErrorPrivate();
                    }
                    else
                    {
                        errorCode = NoaErrorPrivate.UnknownError;
                    }

                    ClientSession.Account = null;
                }
                else if (errorCode == NoaErrorPrivate.InvalidClientConfiguration)
                {
                    // Delivered as an exception, matching the other exchange methods.
                    _tokenExchangeTask.SetException(new NoaInternalException(NoaErrorPrivate.InvalidClientConfiguration));
                    return;
                }
                else
                {
                    ClientSession.Account = null;
                }
                // The single completion point for every branch that did not return early.
                _tokenExchangeTask.SetResult(errorCode);
            }
            catch (Exception ex)
            {
                Logger.Log(this, "Failed to create OAuth1.0 to OAuth2.0 exchange request");
                Logger.Log(this, ex.Message + Environment.NewLine + ex.StackTrace);
                // Any exception, including a null registrationData or UserDataFields, is reported
                // as UnknownError.
                _tokenExchangeTask.SetResult(NoaErrorPrivate.UnknownError);
            }
            #endregion Create Request
        }

        #endregion Internal Methods
    }
}
