/*
 * Signs a user in over OAuth2.0, either with a user name and password or with the stored refresh
 * token. Each flow posts a query-string body to the server, parses the query-string reply into a
 * fresh Account, and computes the token expiry from the server's timestamp. It then checks the
 * terms flags. If terms are not accepted, the new account goes to TokenExchangeHandler together
 * with the same TaskCompletionSource. Otherwise the session is saved and ClientSession.Account is
 * replaced. Both methods are async void, so callers learn the outcome only through the shared
 * task, as a result code or, for InvalidClientConfiguration, as an exception.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Json;

using System.Threading.Tasks;
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.ProtocolSerializerClasses;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Common;
using Nokia.Noa.Sdk.HttpTransfer;

namespace Nokia.Noa.Sdk.Core
{
    internal class SignInHandler : CoreHandler
    {
        /// <summary>
        /// Shared with TokenExchangeHandler in the terms-not-accepted case. A TaskCompletionSource
        /// can complete only once, so each branch that sets a result or exception returns or falls
        /// through without setting another.
        /// </summary>
        TaskCompletionSource<NoaErrorPrivate> _signInTask = null;

        internal SignInHandler(TaskCompletionSource<NoaErrorPrivate> signInTask) 
        {
            this._signInTask = signInTask;
        }

        /// <summary>
        /// Both the refresh request and the password request post to the same oauth2/access_token
        /// path under ClientConfiguration.ServerUrl.
        /// </summary>
        private string GetRestUri(bool isTokenRefreshRequest)
        {
            if (isTokenRefreshRequest == true)
                return ClientConfiguration.ServerUrl + "oauth2/access_token";
            else
                return ClientConfiguration.ServerUrl + "oauth2/access_token";
        }

        /// <summary>
        /// Callers cannot await this method and must watch _signInTask instead. An empty or null
        /// user name or password is reported as UnknownError without any network call.
        /// </summary>
        internal async void SignInNoA(AuthenticationData authData, bool saveSession = true)
        {
            if (!string.IsNullOrEmpty(authData.EmailOrUserName) && !string.IsNullOrEmpty(authData.Password))
            {
                try
                {
                    // The request data is built from authData and sent as a query-string POST body
                    // rather than as JSON.
                    OAuth20AcessTokenRequestData tokenData = new OAuth20AcessTokenRequestData(authData);

                    Logger.Log(this, "Start : Signin Request Creation");
                    OAuth20Request request = new OAuth20Request("POST", GetRestUri(false), tokenData.WriteAsQueryString());
                    Logger.Log(this, "Finish : Signin Request Creation");

                    NetworkManager manager = new NetworkManager();
                    // The result carries the error code, the raw response body and the server
                    // timestamp that the expiry and sign-in time are taken from.
                    var result = await manager.InitiateRequest(request);

                    Logger.Log(this, "Finish : Signin Network Call");

                    // This starts as the network-level outcome and is replaced below by the terms
                    // check or the mapped server error.
                    NoaErrorPrivate signInStatus = result.Error;
                    if (signInStatus == NoaErrorPrivate.Success)
                    {
                        Account account = null;

                        try
                        {
                            // Any parse failure lands in the catch below and becomes UnknownError.
                            // Examples are Convert.ToInt32 on a non-numeric expires_in and
                            // bool.Parse on a missing or non-boolean flag.
                            OAuth20TokenCreationResponse creationResponse = result.Response.ReadFromQueryString<OAuth20TokenCreationResponse>();

                            account = new Account();
                            account.TokenInfo.OAuth20Token = UrlEncoderDecoder.CustomUrlDecode(creationResponse.access_token);
                            account.TokenInfo.OAuth20RefreshToken = UrlEncoderDecoder.CustomUrlDecode(creationResponse.refresh_token);
                            // Example: expires_in "3600" gives a time to live of 3600, so the
                            // expiry is the server timestamp in UTC plus one hour, independent of
                            // the device clock.
                            account.TokenInfo.OAuth20TimeToLive = Convert.ToInt32(creationResponse.expires_in);

                            // Compute token expiry 
                            account.TokenInfo.OAuth20TokenExpiry = result.ServerTimestamp.ToUniversalTime() + TimeSpan.FromSeconds(account.TokenInfo.OAuth20TimeToLive);

                            // Update credentials
                            account.UserInfo.TermsInfo = new TermsInformation(false) { HasAcceptedPrivacyPolicy = bool.Parse(creationResponse.ppAccepted), HasAcceptedTos = bool.Parse(creationResponse.tosAccepted), HasAcceptedServiceSpecificTos = bool.Parse(creationResponse.ssTosAccepted) };
                            // The user name is taken from the request input because the token
                            // reply does not carry it.
                            account.UserInfo.SignedInUserName = authData.EmailOrUserName;
                            account.UserInfo.LastSignInTimestamp = result.ServerTimestamp;

                            // The terms check replaces Success. Only TermsNotAccepted takes the
                            // token-exchange path; any other status goes on to saving the session.
                            signInStatus = NoaUtility.CheckTermsStatus(account.UserInfo.TermsInfo);

                            if (signInStatus == NoaErrorPrivate.TermsNotAccepted)
                            {
                                // NOTE
                                // OAuth1.0 signin should not be initiated from phone setup client
                                // OAuth1.0 signin should be initiated always from service setup client

                                // Simple hack to initiate OAuth1.0 signin even for phone setup scenario
                                // - During term not accepted scenario, let client initaite OAuth1.0 signin
                                // - New plan of setup is not to expose terms & services UI to applications
                                TokenExchangeHandler tokenExchangeRequestHandler = new TokenExchangeHandler(_signInTask);
                                // This method does not complete the task in this case, because the
                                // SetResult below skips TermsNotAccepted.
                                tokenExchangeRequestHandler.ExchangeOAuth20WithOAuth10Token(account, authData, saveSession);
                            }
                            else
                            {
                                // With saveSession false the account is only committed in memory.
                                // If saving fails, the method returns before the in-memory commit
                                // and sets no result itself.
                                if (saveSession && !(SaveSessionDetails(account, _signInTask))) return;

                                // Commit OAuth2.0 login in ClientSession
                                ClientSession.Account = account;
                            }
                        }
                        catch (Exception ex)
                        {
                            // ClientSession.Account is assigned only after parsing and saving
                            // finish, so a failure here leaves the previous account in place.
                            signInStatus = NoaErrorPrivate.UnknownError;
                        }
                    }
                    else if (signInStatus == NoaErrorPrivate.ErrorInResponse)
                    {
                        // The server's error body is mapped to a NoaErrorPrivate code. A body that
                        // cannot be parsed yields UnknownError.
                        ErrorResponse errorResponse = ErrorResponse.ParseOAuth20ErrorResponse(result.Response);
                        if (errorResponse != null)
                            signInStatus = errorResponse.MapErrorCodeToNoaErrorPrivate();
                        else
                            signInStatus = NoaErrorPrivate.UnknownError;
                    }

                    // This status is raised as a NoaInternalException on the task, so an awaiting
                    // caller sees a throw rather than a result code.
                    if (signInStatus == NoaErrorPrivate.InvalidClientConfiguration)
                    {
                        _signInTask.SetException(new NoaInternalException(NoaErrorPrivate.InvalidClientConfiguration, null, null));
                        return;
                    }

                    // Network errors, mapped server errors, Success and UnknownError all complete
                    // the task here.
                    if (signInStatus != NoaErrorPrivate.TermsNotAccepted) _signInTask.SetResult(signInStatus);
                }
                catch (Exception ex)
                {
                    // The outer catch covers exceptions from building the request and from the
                    // network call.
                    Logger.Log(this, "Failed to create OAuth2.0 access token request");
                    Logger.Log(this, ex.Message + System.Environment.NewLine + ex.StackTrace);
                    _signInTask.SetResult(NoaErrorPrivate.UnknownError);
                }
            }
            else
            {
                Logger.Log(this, "Mandatory parameters EmailOrUserName/Password value missing");
                _signInTask.SetResult(NoaErrorPrivate.UnknownError);
            }
        }

        /// <summary>
        /// Reads the refresh token from ClientSession.Account, so a signed-in account must already
        /// be set. authData is used only if the terms check sends the account to token exchange.
        /// </summary>
        internal async void SignInWithRefreshToken(AuthenticationData authData)
        {
            if (!string.IsNullOrEmpty(ClientSession.Account.TokenInfo.OAuth20RefreshToken) &&
                !string.IsNullOrEmpty(ClientConfiguration.ClientSecret) &&
                !string.IsNullOrEmpty(ClientConfiguration.ClientKey))
            {
                try
                {
                    // The refresh request data is built without arguments; nothing from authData
                    // goes into the body.
                    OAuth20RefreshTokenExchangeRequestData tokenRefreshData = new OAuth20RefreshTokenExchangeRequestData();

                    OAuth20Request request = new OAuth20Request("POST", GetRestUri(true), tokenRefreshData.WriteAsQueryString());

                    NetworkManager manager = new NetworkManager();
                    var result = await manager.InitiateRequest(request);

                    NoaErrorPrivate signInStatus = result.Error;
                    if (signInStatus == NoaErrorPrivate.Success)
                    {
                        Account account = null;

                        try
                        {
                            OAuth20TokenCreationResponse creationResponse = result.Response.ReadFromQueryString<OAuth20TokenCreationResponse>();

                            account = new Account();
                            account.TokenInfo.OAuth20Token = UrlEncoderDecoder.CustomUrlDecode(creationResponse.access_token);
                            account.TokenInfo.OAuth20RefreshToken = UrlEncoderDecoder.CustomUrlDecode(creationResponse.refresh_token);
                            account.TokenInfo.OAuth20TimeToLive = Convert.ToInt32(creationResponse.expires_in);

                            // Compute token expiry 
                            account.TokenInfo.OAuth20TokenExpiry = result.ServerTimestamp.ToUniversalTime() + TimeSpan.FromSeconds(account.TokenInfo.OAuth20TimeToLive);

                            // Update credentials
                            account.UserInfo.TermsInfo = new TermsInformation(false) { HasAcceptedPrivacyPolicy = bool.Parse(creationResponse.ppAccepted), HasAcceptedTos = bool.Parse(creationResponse.tosAccepted), HasAcceptedServiceSpecificTos = bool.Parse(creationResponse.ssTosAccepted) };
                            // The user name is carried over from the current account when present;
                            // otherwise it keeps the value a new Account gives it.
                            if(ClientSession.Account.UserInfo.SignedInUserName != null)
                            {
                                account.UserInfo.SignedInUserName = ClientSession.Account.UserInfo.SignedInUserName;
                            }
                            account.UserInfo.LastSignInTimestamp = result.ServerTimestamp;

                            signInStatus = NoaUtility.CheckTermsStatus(account.UserInfo.TermsInfo);

                            if (signInStatus == NoaErrorPrivate.TermsNotAccepted)
                            {
                                // NOTE
                                // OAuth1.0 signin should not be initiated from phone setup client
                                // OAuth1.0 signin should be initiated always from service setup client

                                // Simple hack to initiate OAuth1.0 signin even for phone setup scenario
                                // - During term not accepted scenario, let client initaite OAuth1.0 signin
                                // - New plan of setup is not to expose terms & services UI to applications
                                TokenExchangeHandler tokenExchangeRequestHandler = new TokenExchangeHandler(_signInTask);
                                // The refreshed session is always saved on this path. The return
                                // prevents this method from also completing the task.
                                tokenExchangeRequestHandler.ExchangeOAuth20WithOAuth10Token(account, authData, true);
                                return;
                            }
                            else
                            {
                                // Unlike the password flow, a refresh always persists the new
                                // session before committing it.
                                if (!(SaveSessionDetails(account, _signInTask))) return;

                                // Commit OAuth2.0 login in ClientSession
                                ClientSession.Account = account;
                            }
                        }
                        catch (Exception ex)
                        {
                            signInStatus = NoaErrorPrivate.UnknownError;
                        }
                    }

                    if (signInStatus == NoaErrorPrivate.InvalidClientConfiguration)
                    {
                        _signInTask.SetException(new NoaInternalException(NoaErrorPrivate.InvalidClientConfiguration, null, null));
                        return;
                    }

                    // Network errors are passed through without touching the stored tokens, so a
                    // later retry can still use the existing refresh token.
                    if (NoaUtility.IsErrorInNetwork(signInStatus))
                    {
                        _signInTask.SetResult(signInStatus);
                    }
                    else
                    {
                        if (signInStatus != NoaErrorPrivate.Success)
                        {
                            // For any non-network failure the current account loses its tokens.
                            // That cleared state is persisted before the mapped error is reported.
                            ClientSession.Account.TokenInfo = null;

                            ErrorResponse errorResponse = ErrorResponse.ParseOAuth20ErrorResponse(result.Response);
                            if (errorResponse != null)
                                signInStatus = errorResponse.MapErrorCodeToNoaErrorPrivate();
                            else
                                signInStatus = NoaErrorPrivate.UnknownError;

                            // If persisting the cleared account fails, the method returns without
                            // setting a result itself.
                            if (!(SaveSessionDetails(ClientSession.Account, _signInTask))) return;
                        }

                        _signInTask.SetResult(signInStatus);
                    }
                }
                catch (Exception ex)
                {
                    // The outer catch covers exceptions from building the request and from the
                    // network call.
                    Logger.Log(this, "Failed to create OAuth2.0 refresh token request");
                    Logger.Log(this, ex.Message + System.Environment.NewLine + ex.StackTrace);
                    _signInTask.SetResult(NoaErrorPrivate.UnknownError);
                }
            }
            else
            {
                // The check fails when the refresh token, the client secret or the client key is
                // empty.
                Logger.Log(this, "Mandatory parameters OAuth2.0Token/CS/CK value missing");
                _signInTask.SetResult(NoaErrorPrivate.UnknownError);
            }
        }
    }
}
