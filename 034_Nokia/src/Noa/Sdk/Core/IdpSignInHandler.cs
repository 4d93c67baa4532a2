/*
 * Signs a user in through an external identity provider or an OAuth 2.0 authorization code, links
 * a federated identity to an existing account, or creates a shadow account for it. Each entry
 * point builds a request for an endpoint chosen by GetRestUri, awaits NetworkManager, maps the
 * outcome to a NoaErrorPrivate and finishes the completion source given to the constructor. The
 * OAuth 1.0 flows, on success, pass the account and that same completion source to
 * TokenExchangeHandler and do not complete it themselves. InvalidClientConfiguration reaches the
 * caller as an exception on the task, other failures as a result. The entry points are async void,
 * so callers see outcomes only through that task.
 */
using System;
using System.Threading.Tasks;
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.ProtocolSerializerClasses;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Common;
using Nokia.Noa.Sdk.HttpTransfer;
using HttpResponseCompleteEventArgs = Nokia.Noa.Sdk.HttpTransfer.HttpResponseCompleteEventArgs;
using OAuth20TokenCreationResponse = Nokia.Noa.Sdk.Data.ProtocolSerializerClasses.OAuth20TokenCreationResponse;
using ExternalSignInRequestData = Nokia.Noa.Sdk.Data.ProtocolSerializerClasses.ExternalSignInRequestData;
using ExternalTokenCreationResponse = Nokia.Noa.Sdk.Data.ProtocolSerializerClasses.ExternalTokenCreationResponse;
using AccountLinkingRequestData = Nokia.Noa.Sdk.Data.ProtocolSerializerClasses.AccountLinkingRequestData;
using TokenCreationResponse = Nokia.Noa.Sdk.Data.ProtocolSerializerClasses.TokenCreationResponse;
using ShadowAccountCreationData = Nokia.Noa.Sdk.Data.ProtocolSerializerClasses.ShadowAccountCreationData;
using ShadowAccountCreationResponse = Nokia.Noa.Sdk.Data.ProtocolSerializerClasses.ShadowAccountCreationResponse;
using TermsInformation = Nokia.Noa.Sdk.Data.SerializationClasses.TermsInformation;

namespace Nokia.Noa.Sdk.Core
{
    internal class IdpSignInHandler : CoreHandler
    {
        /// <summary>
        /// Shared by every flow of this handler and by the TokenExchangeHandler instances it
        /// creates. SetResult and SetException throw once the task is completed, so each flow must
        /// finish it at most once.
        /// </summary>
        private TaskCompletionSource<NoaErrorPrivate> _signInTask;

        internal IdpSignInHandler(TaskCompletionSource<NoaErrorPrivate> signInTask)
        {
            _signInTask = signInTask;
        }

        /// <summary>
        /// Selects which endpoint GetRestUri builds; each public flow uses exactly one value.
        /// </summary>
        private enum RequestType
        {
            IdpSignin,
            LinkAccount,
            ShadowAccount,
            AuthorizationCodeSignIn
        }

        /// <summary>
        /// Builds the URI by plain concatenation, so ServerUrl must already end with a slash. For
        /// example, IdpSignin with PartnerId "p1" gives ServerUrl +
        /// "rest/1.0/externalIdentities/p1/tokenCreation". authData is read only for IdpSignin and
        /// LinkAccount, so the other two accept null. A value outside these four cases returns
        /// null.
        /// </summary>
        private string GetRestUri(RequestType reqType, AuthenticationData authData)
        {
            string restUri = null;
            if (reqType == RequestType.IdpSignin)
            {
                restUri = ClientConfiguration.ServerUrl + "rest/1.0/externalIdentities/" + authData.PartnerId + "/tokenCreation";
            }
            else if (reqType == RequestType.LinkAccount)
            {
                restUri = ClientConfiguration.ServerUrl + "rest/1.0/tokens/" + authData.PartnerId + "/linkaccount";
            }
            else if (reqType == RequestType.ShadowAccount)
            {
                restUri = ClientConfiguration.ServerUrl + "rest/1.0/externalIdentities";
            }
            else if (reqType == RequestType.AuthorizationCodeSignIn)
            {
                restUri = ClientConfiguration.ServerUrl + "oauth2/access_token";
            }
            return restUri;
        }

        /// <summary>
        /// Exchanges an authorization code and its redirect URI for OAuth 2.0 tokens, builds the
        /// Account directly from the token response, and completes the task itself without going
        /// through TokenExchangeHandler. saveSession decides whether the session is persisted
        /// before it becomes current.
        /// </summary>
        internal async void SignInWithAuthorizationCode(string code, string redirectUri, bool saveSession = true)
        {
            try
            {
                AuthorizationCodeExchangeRequestData reqData = new AuthorizationCodeExchangeRequestData(code, redirectUri);
                Logger.Log(this, "Start : SignInWithAuthorizationCode Request Creation");
                // authData is null here, which GetRestUri allows for this request type; the body
                // is the request data written as a query string rather than a serialized object.
                OAuth20Request request = new OAuth20Request("POST", this.GetRestUri(RequestType.AuthorizationCodeSignIn, null), reqData.WriteAsQueryString());
                Logger.Log(this, "Finish : SignInWithAuthorizationCode Request Creation");

                // Create the network manager
                NetworkManager networkManager = new NetworkManager();

                // Start the network operation to acquire tokens
                HttpResponseCompleteEventArgs result = await networkManager.InitiateRequest(request);

                // None means success and ErrorInResponse means the server returned an error body;
                // any other value passes through unchanged to the completion below.
                NoaErrorPrivate currentError = result.Error;

                Account account = null;
                if (currentError == NoaErrorPrivate.None)
                {
                    try
                    {
                        // The token response is read as a query string, and both tokens are
                        // URL-decoded before they are stored.
                        OAuth20TokenCreationResponse tokenCreationResponse = result.Response.ReadFromQueryString<OAuth20TokenCreationResponse>();
                        account = new Account();
                        account.TokenInfo.OAuth20Token = UrlEncoderDecoder.CustomUrlDecode(tokenCreationResponse.access_token);
                        account.TokenInfo.OAuth20RefreshToken = UrlEncoderDecoder.CustomUrlDecode(tokenCreationResponse.refresh_token);
                        // expires_in is a count of seconds; a missing or non-numeric value makes
                        // Convert throw, which the inner catch turns into UnknownError.
                        account.TokenInfo.OAuth20TimeToLive = Convert.ToInt32(tokenCreationResponse.expires_in);
                        // Expiry is counted from the server's timestamp, not the device clock. For
                        // example, a server time of 12:00:00 UTC with expires_in 3600 gives
                        // 13:00:00 UTC.
                        account.TokenInfo.OAuth20TokenExpiry = result.ServerTimestamp.ToUniversalTime() + TimeSpan.FromSeconds(account.TokenInfo.OAuth20TimeToLive);
                        // All three terms flags are set to true without reading anything from the
                        // response.
                        account.UserInfo.TermsInfo = new TermsInformation(false) { HasAcceptedPrivacyPolicy = true, HasAcceptedTos = true, HasAcceptedServiceSpecificTos = true };
                        account.UserInfo.LastSignInTimestamp = result.ServerTimestamp;

                        // When saving fails the method returns without completing the task here;
                        // the completion source is passed to SaveSessionDetails along with the
                        // account.
                        if (saveSession && !SaveSessionDetails(account, _signInTask))
                        {
                            return;
                        }

                        // The account becomes current only after a successful save, or straight
                        // away when saveSession is false.
                        ClientSession.Account = account;
                    }
                    catch (Exception)
                    {
                        currentError = NoaErrorPrivate.UnknownError;
                    }
                }
                else if (currentError == NoaErrorPrivate.ErrorInResponse )
                {
                    // Errors from this endpoint use the OAuth 2.0 error format, so they use a
                    // different parser from the other flows. A body that cannot be parsed yields
                    // UnknownError.
                    ErrorResponse errorResp = ErrorResponse.ParseOAuth20ErrorResponse(result.Response);
                    if (errorResp != null)
                    {
                        currentError = errorResp.MapErrorCodeToNoaErrorPrivate();
                    }
                    else
                    {
                        currentError = NoaErrorPrivate.UnknownError;
                    }
                }

                if (currentError == NoaErrorPrivate.InvalidClientConfiguration)
                {
                    // Raised as an exception so that an awaiting caller gets a
                    // NoaInternalException instead of an ordinary error code.
                    _signInTask.SetException(new NoaInternalException(NoaErrorPrivate.InvalidClientConfiguration));
                    return;
                }
                // Also reached on success, where currentError is still None.
                _signInTask.SetResult(currentError);
            }
            catch (Exception ex)
            {
                // Catches failures outside the inner try, such as request creation or the network
                // call itself, and reports them as UnknownError.
                Logger.Log(this, "Failed to create AuthorizationCode Exchange Request Data request");
                Logger.Log(this, ex.Message + Environment.NewLine + ex.StackTrace);
                this._signInTask.SetResult(NoaErrorPrivate.UnknownError);
            }
        }

        /// <summary>
        /// Posts the external sign-in data. On success it hands off to the token exchange. An HTTP
        /// 303 reply means the partner identity was recognised but must first be linked or turned
        /// into a shadow account; in that case authData is filled in for that follow-up call.
        /// </summary>
        internal async void SignInIdp(AuthenticationData authData, bool saveSession = true)
        {
            try
            {
                // OAuth 1.0 request; the partner id from authData goes into the path.
                OAuth10Request request = new OAuth10Request("POST", this.GetRestUri(RequestType.IdpSignin, authData));
                // Create the request data.
                request.CreateRequest<ExternalSignInRequestData>(new ExternalSignInRequestData(authData));

                Logger.Log(this, "Finish : Signin Network Call");

                // Create the network manager
                NetworkManager networkManager = new NetworkManager();

                // Start the network operation to acquire tokens
                HttpResponseCompleteEventArgs result = await networkManager.InitiateRequest(request);

                NoaErrorPrivate currentError = result.Error;

                if (currentError == NoaErrorPrivate.None)
                {
                    try
                    {
                        ExternalTokenCreationResponse response = NoaResponse.ParseDCS<ExternalTokenCreationResponse>(result.Response);
                        Account account = null;

                        // A response without TokenInfo cannot produce a session, so it is reported
                        // as UnknownError.
                        if (response.TokenInfo != null)
                        {
                            account = new Account();
                            account.TokenInfo = response.TokenInfo;
                            account.UserInfo = response.UserInfo;
                            account.UserInfo.TermsInfo = response.TermsInfo;

                            // After this hand-off currentError stays None, so the completion block
                            // below is skipped and the exchange handler owns the task.
                            TokenExchangeHandler tokenExchangeHandler = new TokenExchangeHandler(this._signInTask);

                            tokenExchangeHandler.ExchangeOAuth10WithOAuth20Token(account, authData, saveSession);
                        }
                        else
                        {
                            currentError = NoaErrorPrivate.UnknownError;
                        }
                    }
                    catch (Exception)
                    {
                        currentError = NoaErrorPrivate.UnknownError;
                    }

                }
                else if (currentError == NoaErrorPrivate.ErrorInResponse)
                {
                    try
                    {
                        /* if the response is with a http status code of 303, we need to do something specific for account linking*/
                        if (result.HttpStatusCode == System.Net.HttpStatusCode.SeeOther)
                        {
                            ExternalTokenCreationResponse response = NoaResponse.ParseDCS<ExternalTokenCreationResponse>(result.Response);
                            // The 303 body's profile is copied into the caller's authData, and the
                            // password is cleared, so the same object can be passed to
                            // LinkFedAccountWithNoa or CreateShadowAccount. The key stored here is
                            // sent again in those requests.
                            authData.ExternalTokenKey = response.ExternalTokenKey;
                            authData.Password = string.Empty;
                            authData.EmailOrUserName = response.PartnerProfile.Email;
                            authData.FirstName = response.PartnerProfile.FirstName;
                            authData.LastName = response.PartnerProfile.LastName;
                            authData.Language = response.PartnerProfile.Language;
                            authData.Gender = response.PartnerProfile.Gender;
                            /* if the account exists, return accountAlreadyExists error. user may need to link the account.*/
                            /* if the account does not exist, return accountDoesNotExistError. User may need to create shadow account.*/
                            currentError = response.NokiaAccountExists ? NoaErrorPrivate.AccountAlreadyExists : NoaErrorPrivate.AccountDoesNotExist;
                        }
                        else
                        {
                            // Any other error status carries a standard error body whose code is
                            // mapped to NoaErrorPrivate; a null parse result becomes UnknownError.
                            ErrorResponse errorResp = NoaResponse.ParseDCS<ErrorResponse>(result.Response);
                            if (errorResp != null)
                            {
                                currentError = errorResp.MapErrorCodeToNoaErrorPrivate();
                            }
                            else
                            {
                                currentError = NoaErrorPrivate.UnknownError;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        currentError = NoaErrorPrivate.UnknownError;
                    }
                }

                // Only failures complete the task here; None means the token exchange took over.
                if (currentError != NoaErrorPrivate.None)
                {
                    if (currentError == NoaErrorPrivate.InvalidClientConfiguration)
                    {
                        _signInTask.SetException(new NoaInternalException(NoaErrorPrivate.InvalidClientConfiguration));
                        return;
                    }
                    _signInTask.SetResult(currentError);
                }


                Logger.Log(this, "Start : Signin Network Call");
            }
            catch (Exception)
            {
                this._signInTask.SetResult(NoaErrorPrivate.UnknownError);
            }
        }

        /// <summary>
        /// Links the federated identity to an existing account with a PUT to the partner's
        /// linkaccount endpoint. It normally follows a 303 from SignInIdp that set the external
        /// token key in authData. On success the OAuth 1.0 tokens are exchanged, and the session is
        /// always saved.
        /// </summary>
        internal async void LinkFedAccountWithNoa(AuthenticationData authData)
        {
            try
            {
                OAuth10Request request = new OAuth10Request("PUT", this.GetRestUri(RequestType.LinkAccount, authData));
                // Create the request data.
                request.CreateRequest<AccountLinkingRequestData>(new AccountLinkingRequestData(authData));

                // Create the network manager
                NetworkManager networkManager = new NetworkManager();

                // Start the network operation to acquire tokens
                HttpResponseCompleteEventArgs result = await networkManager.InitiateRequest(request);

                NoaErrorPrivate currentError = result.Error;

                if (currentError == NoaErrorPrivate.None)
                {
                    Account account = null;
                    try
                    {
                        // Unlike the sign-in response, TokenInfo is not checked for null here; a
                        // missing UserInfo throws on the next lines and becomes UnknownError.
                        TokenCreationResponse tokenCreationResponse = NoaResponse.ParseDCS<TokenCreationResponse>(result.Response);
                        account = new Account();
                        account.TokenInfo = tokenCreationResponse.TokenInfo;
                        account.UserInfo = tokenCreationResponse.UserInfo;
                        account.UserInfo.TermsInfo = tokenCreationResponse.TermsInfo;

                        TokenExchangeHandler tokenExchangeHandler = new TokenExchangeHandler(this._signInTask);

                        tokenExchangeHandler.ExchangeOAuth10WithOAuth20Token(account, authData, true);
                    }
                    catch (Exception)
                    {
                        currentError = NoaErrorPrivate.UnknownError;
                    }

                }
                else if (currentError == NoaErrorPrivate.ErrorInResponse)
                {
                    // This parse sits outside the inner try, so a malformed error body reaches the
                    // outer catch and still yields UnknownError.
                    ErrorResponse errorResp = NoaResponse.ParseDCS<ErrorResponse>(result.Response);
                    if (errorResp != null)
                    {
                        currentError = errorResp.MapErrorCodeToNoaErrorPrivate();
                    }
                    else
                    {
                        currentError = NoaErrorPrivate.UnknownError;
                    }
                }

                if (currentError != NoaErrorPrivate.None)
                {
                    if (currentError == NoaErrorPrivate.InvalidClientConfiguration)
                    {
                        _signInTask.SetException(new NoaInternalException(NoaErrorPrivate.InvalidClientConfiguration));
                        return;
                    }
                    _signInTask.SetResult(currentError);
                }

            }
            catch (Exception)
            {
                this._signInTask.SetResult(NoaErrorPrivate.UnknownError);
            }
        }

        /// <summary>
        /// Creates a new account for the federated identity with a PUT to the externalIdentities
        /// collection, whose path has no partner id. On success it exchanges tokens and always
        /// saves the session, as linking does.
        /// </summary>
        internal async void CreateShadowAccount(AuthenticationData authData)
        {
            try
            {
                OAuth10Request request = new OAuth10Request("PUT", this.GetRestUri(RequestType.ShadowAccount, authData));
                // Create the request data.
                request.CreateRequest<ShadowAccountCreationData>(new ShadowAccountCreationData(authData));

                // Create the network manager
                NetworkManager networkManager = new NetworkManager();

                // Start the network operation to acquire tokens
                HttpResponseCompleteEventArgs result = await networkManager.InitiateRequest(request);

                NoaErrorPrivate currentError = result.Error;

                if (currentError == NoaErrorPrivate.None)
                {
                    Account account = null;
                    try
                    {
                        ShadowAccountCreationResponse response = NoaResponse.ParseDCS<ShadowAccountCreationResponse>(result.Response);

                        account = new Account();
                        account.TokenInfo = response.TokenInfo;
                        // Unlike the other two OAuth 1.0 flows, terms information is not copied
                        // from this response.
                        account.UserInfo = response.UserInfo;

                        TokenExchangeHandler tokenExchangeHandler = new TokenExchangeHandler(this._signInTask);

                        tokenExchangeHandler.ExchangeOAuth10WithOAuth20Token(account, authData, true);
                    }
                    catch (Exception)
                    {
                        currentError = NoaErrorPrivate.UnknownError;
                    }

                }
                else if (currentError == NoaErrorPrivate.ErrorInResponse)
                {
                    try
                    {
                        // The error body is parsed into shadowAccountCreationResponse, whose
                        // nested error is already a NoaErrorPrivate, so no mapping step is needed.
                        // A parse failure or a missing nested object falls to the catch and gives
                        // UnknownError.
                        shadowAccountCreationResponse response = NoaResponse.ParseDCS<shadowAccountCreationResponse>(result.Response);

                        currentError = response.shadowAccountCreationError.error;
                    }
                    catch
                    {
                        currentError = NoaErrorPrivate.UnknownError;
                    }

                }

                // As in the other flows, None here means TokenExchangeHandler now owns completion.
                if (currentError != NoaErrorPrivate.None)
                {
                    if (currentError == NoaErrorPrivate.InvalidClientConfiguration)
                    {
                        _signInTask.SetException(new NoaInternalException(NoaErrorPrivate.InvalidClientConfiguration));
                        return;
                    }
                    _signInTask.SetResult(currentError);
                }

            }
            catch (Exception)
            {
                // Any exception outside the inner blocks, including request building, ends the
                // flow with UnknownError.
                this._signInTask.SetResult(NoaErrorPrivate.UnknownError);
            }
        }
    }
}
