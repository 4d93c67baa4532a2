/*
 * Registers a partner-service user with NoA, either by creating a shadow account from the
 * partner's token and user info or by linking to an existing NoA account with a password. It then
 * exchanges the resulting OAuth 1.0 token for an OAuth 2.0 token. CreateShadowAccount and
 * LinkWithNoa each send a PUT and build an Account from the reply. On success they hand that
 * Account to ExchangeOAuth10WithOAuth20Token, which fills in the OAuth 2.0 fields and only then
 * raises PartnerRegistrationWithNoAComplete. On failure the event is raised straight away with an
 * ErrorData produced by ErrorHandler. Every path reports through the one shared delegate field, so
 * subscribers hear of success only after the token exchange has finished.
 */
using System;
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities.NAC;

namespace Nokia.Noa.Sdk.Core
{
    /// <summary>
    /// Partner registration (Shadow Account/Link Account) with NoA
    /// </summary>
    internal class PartnerRegistrationWithNoA
    {
        /// <summary>
        /// Determines on which partner REST resoource call will be made
        /// </summary>
        private enum RequestType { IdpSignin, LinkAccount, ShadowAccount, ExchangeOAuth10WithOAuth20 };

        ///<summary>
        ///Partner registration callback event 
        ///</summary>
        private NoaAuthenticationHandler _partnerRegistrationWithNoA;
        /// <summary>
        /// Explicit add and remove accessors store handlers in the private delegate, which lets the
        /// class invoke the field directly from its response handlers.
        /// </summary>
        internal event NoaAuthenticationHandler PartnerRegistrationWithNoAComplete
        {
            add { _partnerRegistrationWithNoA += value; }
            remove { _partnerRegistrationWithNoA -= value; }
        }

        /// <summary>
        /// Get the Rest resource of the partners which user has given a permission.
        /// </summary>
        /// <param name="reqType">The rest end type, based on the requirement app launch(Silent signin)/link accounts(Requires password).</param>
        /// <param name="partnerID">it is the partner service id embedded while building the app.  </param>
        /// <param name="token">it is oauth1.0 token which will be exchanged to oauth2.0 token. </param>
        /// <returns>Url of partners's rest resource</returns>
        private string GetRestUri(RequestType reqType, string partnerID = null, string token = null)
        {
            // Chooses a path under ClientConfig.ServerUrl by request type. partnerID is used only
            // for IdpSignin and LinkAccount, and token only for the exchange. For example,
            // LinkAccount with partnerID "p1" gives ServerUrl + "tokens/p1/linkaccount".
            if (reqType == RequestType.IdpSignin)
            {
                return ClientConfig.ServerUrl + "externalIdentities/" + partnerID + "/tokenCreation";
            }
            if (reqType == RequestType.LinkAccount)
            {
                return ClientConfig.ServerUrl + "tokens/" + partnerID + "/linkaccount";
            }
            if (reqType == RequestType.ShadowAccount)
            {
                // This path carries no id; for shadow accounts the partner id travels in the
                // request body instead.
                return ClientConfig.ServerUrl + "externalIdentities";
            }
            if (reqType == RequestType.ExchangeOAuth10WithOAuth20)
            {
                return ClientConfig.ServerUrl + "tokens/" + token + "/oauth20";
            }
            // Every declared RequestType is handled above, so null is returned only for a value
            // cast from outside the enum.
            return null;
        }

        /// <summary>
        /// Crate shadow account
        /// </summary>
        /// <param name="partnerId">Partner's service Id</param>
        /// <param name="externalTokenKey">Access token</param>
        /// <param name="userData">user info</param>
        /// <param name="marketingConsent">marketing options</param>
        internal void CreateShadowAccount(string partnerId, string externalTokenKey, UserInfo userData, MarketingUserOptionsData marketingConsent)
        {
            try
            {
                // The body carries the partner id, the external token, the user info and the
                // consent options. The token and secret arguments of the builder, which the
                // exchange request fills, stay null here.
                var requestData = new ShadowAccountCreationData(partnerId, externalTokenKey, userData, marketingConsent);
                var requestBuilder = new RequestBuilder<DataClass>("PUT", GetRestUri(RequestType.ShadowAccount), requestData, null, null, null, null, true);
                var httpManager = new HttpManager(requestBuilder);
                // The handler runs when the request completes. If nobody is subscribed at that
                // moment, the result is dropped, and so is the follow-up token exchange.
                httpManager.ResponseComplete += eventArgs =>
                {
                    Logger.Log(this, "Finish : NetworkCall : ShadowAccountCreation");
                    if (_partnerRegistrationWithNoA != null)
                    {
                        ErrorData error = null;
                        Account linkedAccount = null;
                        try
                        {
                            if (eventArgs.Error == null)
                            {
                                var response = ResponseParser.ParseDCS<ShadowAccountCreationResponse>(eventArgs.Response);
                                linkedAccount = new Account(response.TokenInfo, response.UserInfo, null);
                                // The signed-in name comes from the caller's user data, not from
                                // the server response.
                                linkedAccount.SignedInUserName = userData.email;
                                linkedAccount.LastSignInTimestamp = eventArgs.ServerTimestamp;

                                // Success is not reported here; the exchange raises the event once
                                // the OAuth 2.0 fields are filled.
                                ExchangeOAuth10WithOAuth20Token(linkedAccount);
                            }
                            else
                            {
                                error = this.ErrorHandler(eventArgs);

                                _partnerRegistrationWithNoA(error, linkedAccount);
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure while parsing or building the account is reported as a
                            // generic errorUnknown. linkedAccount is still null if the failure
                            // came before it was assigned.
                            error = new ErrorData("errorUnknown", String.Empty, String.Empty);

                            _partnerRegistrationWithNoA(error, linkedAccount);
                            NoaUtility.SendSystemErrorNacEvent(e);
                        }
                    }
                };
                Logger.Log(this, "Start : NetworkCall : ShadowAccountCreation");
                // The handler is attached before Execute, so it is in place when the request
                // completes.
                httpManager.Execute();
                // The analytics event is logged once the request has been started, whatever its
                // later outcome.
                NacLogger.Log("ser_safbshd", null);
            }
            catch (Exception ex)
            {
                Logger.Log(this, "Failed to create shadow account creation request");
                Logger.Log(this, ex.Message + Environment.NewLine + ex.StackTrace);

                // This catch covers failures while building or starting the request. It reports
                // errorUnknown with no account and sends a system-error NAC event.
                ErrorData error = new ErrorData("errorUnknown", String.Empty, String.Empty);
                if (this._partnerRegistrationWithNoA != null)
                {
                    this._partnerRegistrationWithNoA(error, null);
                }

                NoaUtility.SendSystemErrorNacEvent(ex);
            }
        }

        /// <summary>
        /// Link NoA account with exteranl service provider
        /// </summary>
        /// <param name="partnerId">Partner's service Id</param>
        /// <param name="externalTokenKey">Access token</param>
        /// <param name="validator">Password</param>
        internal void LinkWithNoa(string partnerId, string externalTokenKey, string validator, string username)
        {
            try
            {
                var requestData = new AccountLinkingRequestData(partnerId, externalTokenKey, validator, username);
                // The partner id appears both in the URL path and in the request body, together
                // with the password and the username.
                var requestBuilder = new RequestBuilder<DataClass>("PUT", GetRestUri(RequestType.LinkAccount, partnerId, null), requestData, null, null, null, null, true);
                var httpManager = new HttpManager(requestBuilder);
                httpManager.ResponseComplete += eventArgs =>
                {
                    Logger.Log(this, "Finish : NetworkCall : LinkAccount");
                    if (_partnerRegistrationWithNoA != null)
                    {
                        ErrorData error = null;
                        Account linkedAccount = null;
                        try
                        {
                            if (eventArgs.Error == null)
                            {
                                var response = ResponseParser.ParseDCS<TokenCreationResponse>(eventArgs.Response);
                                linkedAccount = new Account(response.TokenInfo, response.UserInfo, null);
                                // The username passed by the caller becomes the account's
                                // signed-in name.
                                linkedAccount.SignedInUserName = username;
                                linkedAccount.LastSignInTimestamp = eventArgs.ServerTimestamp;
                                // As with shadow accounts, the result is reported only after the
                                // OAuth 2.0 exchange completes.
                                ExchangeOAuth10WithOAuth20Token(linkedAccount);
                            }
                            else
                            {
                                error = this.ErrorHandler(eventArgs);

                                _partnerRegistrationWithNoA(error, linkedAccount);
                            }

                        }
                        catch (Exception e)
                        {
                            error = new ErrorData("errorUnknown", String.Empty, String.Empty);
                            _partnerRegistrationWithNoA(error, linkedAccount);
                            NoaUtility.SendSystemErrorNacEvent(e);
                        }
                    }
                };
                Logger.Log(this, "Start : NetworkCall : LinkAccount");
                httpManager.Execute();

                NacLogger.Log("ser_safblnk", null);
            }
            catch (Exception ex)
            {
                Logger.Log(this, "Failed to create link account request");
                Logger.Log(this, ex.Message + Environment.NewLine + ex.StackTrace);

                ErrorData error = new ErrorData("errorUnknown", String.Empty, String.Empty);
                // The error is passed with a null account because the request never reached the
                // server.
                this._partnerRegistrationWithNoA(error, null);

                NoaUtility.SendSystemErrorNacEvent(ex);
            }
        }

        /// <summary>
        /// Error Parser
        /// </summary>
        /// <param name="eventArgs"></param>
        /// <returns></returns>
        private ErrorData ErrorHandler(HttpResponseCompleteEventArgs eventArgs)
        {
            // Turns a failed response into an ErrorData. Known transport exceptions map to fixed
            // codes. Otherwise a non-empty body is parsed as ErrorData, with a fallback to the
            // nested error inside a shadow-account response. An empty body gives errorUnknown.
            ErrorData errorData = null;

            try
            {
                // The comparison is on the exact runtime type, so subclasses of these exceptions
                // fall through to the body-parsing branches.
                if (eventArgs.Error.GetType() == typeof(NetworkUnAvailableException))
                {
                    errorData = new ErrorData("networkUnAvailable", String.Empty, String.Empty);
                }
                else if (eventArgs.Error.GetType() == typeof(NetworkTimeoutException))
                {
                    errorData = new ErrorData("networkTimeout", String.Empty, String.Empty);
                }
                else if (eventArgs.Error.GetType() == typeof(DeviceTimeOutOfSyncException))
                {
                    errorData = new ErrorData("Device Time out of sync", String.Empty, String.Empty);
                }
                else if (!string.IsNullOrEmpty(eventArgs.Response))
                {
                    errorData = new ErrorData();
                    errorData = ResponseParser.ParseDCS<ErrorData>(eventArgs.Response);

                    // A null parse result means the body is not a bare ErrorData, so the error is
                    // read from the ShadowAccountCreationResponse wrapper instead.
                    if (errorData == null)
                    {
                        var response = ResponseParser.ParseDCS<ShadowAccountCreationResponse>(eventArgs.Response);
                        errorData = response.ShadowAccountCreationError.Error;
                    }
                }
                else
                {
                    errorData = new ErrorData("errorUnknown", String.Empty, String.Empty);
                }
            }
            catch (Exception e)
            {
                // Any failure while parsing the error body is itself reported as errorUnknown.
                errorData = new ErrorData("errorUnknown", String.Empty, String.Empty);

                NoaUtility.SendSystemErrorNacEvent(e);
            }
            return errorData;
        }

        /// <summary>
        /// Exchange OAuth1.0 with OAuth2.0 Token
        /// </summary>
        /// <param name="account"></param>
        private void ExchangeOAuth10WithOAuth20Token(Account account)
        {
            try
            {
                Logger.Log(this, "Start : OAuthExchange1.0to2.0 Request Creation");

                // Sends a GET with no body to tokens/{OAuth 1.0 token}/oauth20, passing the
                // account's OAuth 1.0 token and secret to the request builder.
                var requestBuilder = new RequestBuilder<DataClass>("GET", GetRestUri(RequestType.ExchangeOAuth10WithOAuth20, token: account.Oauth10Token), null, account.Oauth10Token, account.TokenSecret, null, null, true);

                Logger.Log(this, "Finish : OAuthExchange1.0to2.0 Request Creation");

                var httpManager = new HttpManager(requestBuilder);
                httpManager.ResponseComplete += eventArgs =>
                {
                    Logger.Log(this, "Finish : NetworkCall : Oauth10to20Exchange");

                    ErrorData error = null;
                    if (eventArgs.Error == null)
                    {
                        try
                        {
                            // On success the account is updated in place with the new access and
                            // refresh tokens.
                            var response = ResponseParser.ParseDCS<OAuth20TokenExchangeResponse>(eventArgs.Response);

                            account.Oauth20Token = response.AccessToken;
                            account.OAuth20RefreshToken = response.RefreshToken;
                            // The OAuth 2.0 expiry and time-to-live are copied from the OAuth 1.0
                            // values rather than taken from the exchange response.
                            account.TokenInfo.OAuth20TokenExpiry = account.TokenInfo.OAuth10TokenExpiry;
                            account.TokenInfo.OAuth20TimeToLive = account.TokenInfo.OAuth10TimeToLive;
                        }
                        catch (Exception ex)
                        {
                            error = new ErrorData("errorUnknown", String.Empty, String.Empty);

                            NoaUtility.SendSystemErrorNacEvent(ex);
                        }
                    }
                    else
                    {
                        error = this.ErrorHandler(eventArgs);
                    }

                    // Raised on both success and failure, always with the account. Callers tell
                    // the outcomes apart by whether error is null, and on failure the account
                    // still holds its OAuth 1.0 data.
                    _partnerRegistrationWithNoA(error, account);
                };
                Logger.Log(this, "Start : NetworkCall : Oauth10to20Exchange");
                httpManager.Execute();
            }
            catch (Exception ex)
            {
                Logger.Log(this, "Failed to create ExchangeOAuth10WithOAuth20 request");
                Logger.Log(this, ex.Message + Environment.NewLine + ex.StackTrace);

                ErrorData error = new ErrorData("errorUnknown", String.Empty, String.Empty);

                // Unlike the response path, a failure to build the request reports a null account.
                this._partnerRegistrationWithNoA(error, null);

                NoaUtility.SendSystemErrorNacEvent(ex);
            }
        }
    }
}
