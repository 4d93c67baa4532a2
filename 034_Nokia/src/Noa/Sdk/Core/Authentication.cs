#define ENABLE_NAC_LOGGING

using System;
using System.Collections.Generic;
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Data.SerializationClasses;

#if ENABLE_NAC_LOGGING
using Nokia.Noa.Sdk.Utilities.NAC;
using Nokia.Dormevo.Sdk.Data;
#endif

namespace Nokia.Noa.Sdk.Core
{
    internal class Authentication
    {
        internal event NoaAuthenticationHandler SignInResponse;
        internal event NoaGenericResponseHandler3<string, Account> SignInResponseForSpecificClient;

        enum RequestType
        {
            OAuth20RefreshToken,
            OAuth10AccessToken,
            OAuth10RefreshToken,
            ExchangeOAuth20WithOAuth10,
            ExchangeOAuth10WithOAuth20,
            ExchangeAuthCodeWithOAuth20,
        }

        internal void SignIn(string userId, string validator, TokenStoreData token)
        {
            try
            {
                TokenCreationRequestData data = new TokenCreationRequestData(userId, validator, token);
                Logger.Log(this, "Start : Signin Request Creation");

                RequestBuilder<DataClass> requestBuilder = token != null ? (new RequestBuilder<DataClass>("POST", GetRestUri(RequestType.OAuth10AccessToken), data, token.OAuth10Token, token.OAuth10TokenSecret, null, null, true)) :
                                                              (new RequestBuilder<DataClass>("POST", GetRestUri(RequestType.OAuth10AccessToken), data, null, null, null, null, true));

                Logger.Log(this, "Finish : Signin Request Creation");
                HttpManager httpManager = new HttpManager(requestBuilder);
                httpManager.ResponseComplete += delegate(HttpResponseCompleteEventArgs eventArgs)
                {
                    Logger.Log(this, "Finish : NetworkCall : NokiaAccountSignin");

                    if (null != SignInResponse)
                    {
                        ErrorData errorData = null;

                        if (null == eventArgs.Error)
                        {
                            bool exceptionOccured = false;
                            Account account = null;

                            try
                            {
                                TokenCreationResponse response = ResponseParser.ParseDCS<TokenCreationResponse>(eventArgs.Response);
                                account = new Account(response.TokenInfo, response.UserInfo);
                            }
                            catch (Exception ex)
                            {
                                errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                                exceptionOccured = true;
                                NoaUtility.SendSystemErrorNacEvent(ex);
                            }

                            if (false == exceptionOccured)
                            {
                                account.LastSignInTimestamp = eventArgs.ServerTimestamp;
                                account.SignedInUserName = userId;
                                ExchangeOAuth10WithOAuth20Token(account);
                            }
                            else
                            {
                                SignInResponse(errorData, null);
                            }
                        }
                        else
                        {
                            errorData = ErrorHandler(eventArgs);
                            SignInResponse(errorData, null);
                        }
                    }
                };

                Logger.Log(this, "Start : NetworkCall : NokiaAccountSignin");
                httpManager.Execute();

#if ENABLE_NAC_LOGGING
                Dictionary<string, string> nacEvent = new Dictionary<string, string>();
                nacEvent.Add("ser_tokcr_ck", ClientConfig.ConsumerKey);
                NacLogger.Log("ser_tokcr", nacEvent);
#endif
            }
            catch (Exception e)
            {
                Logger.Log(this, "Failed to create request to SignIn");
                Logger.Log(this, e.Message + Environment.NewLine + e.StackTrace);

                ErrorData errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                SignInResponse(errorData, null);
                NoaUtility.SendSystemErrorNacEvent(e);
            }
        }

        internal void RefreshAccount()
        {
            try
            {
                RequestBuilder<DataClass> requestBuilder = new RequestBuilder<DataClass>("PUT", GetRestUri(RequestType.OAuth10RefreshToken, PersistentDataHandler.Instance.Session.Account.Oauth10Token),
                                                                            null, PersistentDataHandler.Instance.Session.Account.Oauth10Token, PersistentDataHandler.Instance.Session.Account.TokenSecret, null, null, true);
                HttpManager httpManager = new HttpManager(requestBuilder);
                httpManager.ResponseComplete += delegate(HttpResponseCompleteEventArgs eventArgs)
                {
                    if (null != SignInResponse)
                    {
                        ErrorData errorData = null;

                        if (null == eventArgs.Error)
                        {
                            bool exceptionOccured = false;
                            Account account = null;

                            try
                            {
                                TokenRefreshResponse response = ResponseParser.ParseDCS<TokenRefreshResponse>(eventArgs.Response);
                                account = new Account();
                                account.Oauth10Token = response.TokenInfo.OAuth10Token;
                                account.TokenSecret = response.TokenInfo.OAuth10TokenSecret;
                                account.TokenExpiry = response.TokenInfo.OAuth10TokenExpiry;
                                account.TimeToLive = response.TokenInfo.OAuth10TimeToLive;
                            }
                            catch (Exception ex)
                            {
                                errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                                exceptionOccured = true;
                                NoaUtility.SendSystemErrorNacEvent(ex);
                            }

                            if (false == exceptionOccured)
                            {
                                ExchangeOAuth10WithOAuth20Token(account);
                            }
                            else
                            {
                                SignInResponse(errorData, null);
                            }
                        }
                        else
                        {
                            errorData = ErrorHandler(eventArgs);
                            SignInResponse(errorData, null);
                        }
                    }
                };

                httpManager.Execute();
            }
            catch (Exception e)
            {
                Logger.Log(this, "Failed to create request for RefreshAccount");
                Logger.Log(this, e.Message + Environment.NewLine + e.StackTrace);

                ErrorData errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                SignInResponse(errorData, null);
                NoaUtility.SendSystemErrorNacEvent(e);
            }
        }

        private string GetRestUri(RequestType reqType, string token = null)
        {
            if (reqType == RequestType.OAuth20RefreshToken || reqType == RequestType.ExchangeAuthCodeWithOAuth20)
            {
                return (Constants.ProvisioningServerUrl + "oauth2/access_token");
            }
            else if (reqType == RequestType.OAuth10AccessToken)
            {
                return (ClientConfig.ServerUrl + "tokens");
            }
            else if (reqType == RequestType.ExchangeOAuth20WithOAuth10)
            {
                return (ClientConfig.ServerUrl + "tokens/" + token);
            }
            else if (reqType == RequestType.ExchangeOAuth10WithOAuth20)
            {
                return (ClientConfig.ServerUrl + "tokens/" + token + "/oauth20");
            }
            else if (reqType == RequestType.OAuth10RefreshToken)
            {
                return (ClientConfig.ServerUrl + "tokens/" + token);
            }

            return null;
        }

        internal void SignInWithRefreshToken(string refreshToken, string consumerKey = null, string consumerSecret = null)
        {
            try
            {
                OAuth20RefreshTokenExchangeRequestData data = new OAuth20RefreshTokenExchangeRequestData(refreshToken, consumerKey, consumerSecret);
                RequestBuilder<DataClass> requestBuilder = new RequestBuilder<DataClass>("POST", GetRestUri(RequestType.OAuth20RefreshToken), data.WriteAsQueryString());

                HttpManager httpManager = new HttpManager(requestBuilder);
                httpManager.ResponseComplete += delegate(HttpResponseCompleteEventArgs eventArgs)
                {
                    Logger.Log(this, "Finish : NetworkCall : RefreshTokenExchange");

                    if (null != SignInResponse)
                    {
                        ErrorData errorData = null;

                        if (null == eventArgs.Error)
                        {
                            bool exceptionOccured = false;
                            Account account = null;

                            try
                            {
                                OAuth20TokenCreationResponse response = eventArgs.Response.ReadFromQueryString<OAuth20TokenCreationResponse>();
                                account = new Account();
                                account.Oauth20Token = response.Access_token;
                                account.TimeToLive = response.TimeToLive;
                                account.OAuth20RefreshToken = response.Refresh_token;
                                account.HasAcceptedPrivacyPolicy = response.ppAccepted.ToLower().Equals("true") ? true : false;
                                account.HasAcceptedServiceSpecificTos = response.ssTosAccepted.ToLower().Equals("true") ? true : false;
                                account.HasAcceptedTos = response.tosAccepted.ToLower().Equals("true") ? true : false;
                            }
                            catch (Exception ex)
                            {
                                errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                                exceptionOccured = true;
                                NoaUtility.SendSystemErrorNacEvent(ex);
                            }

                            if (false == exceptionOccured)
                            {
                                account.LastSignInTimestamp = eventArgs.ServerTimestamp;
                                ExchangeOAuth20WithOAuth10Token(account, consumerKey, consumerSecret);
                            }
                            else
                            {
                                SignInResponse(errorData, null);
                            }
                        }
                        else
                        {
                            errorData = ErrorHandler(eventArgs);
                            SignInResponse(errorData, null);
                        }
                    }
                };

                Logger.Log(this, "Start : NetworkCall : RefreshTokenExchange");
                httpManager.Execute();

#if ENABLE_NAC_LOGGING
                Dictionary<string, string> nacEvent = new Dictionary<string, string>();
                nacEvent.Add("ser_o2ref_ck", ClientConfig.ConsumerKey);
                NacLogger.Log("ser_o2ref", nacEvent);

                if (!string.IsNullOrEmpty(consumerKey))
                {
                    nacEvent = new Dictionary<string, string>();
                    nacEvent.Add("ser_tokex_ck", ClientConfig.ConsumerKey);
                    NacLogger.Log("ser_tokex", nacEvent);
                }
#endif
            }
            catch (Exception e)
            {
                Logger.Log(this, "Failed to create request to SignInWithRefreshToken");
                Logger.Log(this, e.Message + Environment.NewLine + e.StackTrace);

                ErrorData errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                SignInResponse(errorData, null);
                NoaUtility.SendSystemErrorNacEvent(e);
            }
        }

        internal void ExchangeAuthorizationCodeWithOAuth20Token(string code, string redirectUri) 
        {
            try
            {
                Logger.Log(this, "Start : ExchangeAuthCodeto20 Request Creation");
                OAuth20AuthorizationCodeExchangeRequestData data = new OAuth20AuthorizationCodeExchangeRequestData(code, redirectUri);
                RequestBuilder<DataClass> requestBuilder = new RequestBuilder<DataClass>("POST", GetRestUri(RequestType.ExchangeAuthCodeWithOAuth20), data.WriteAsQueryString());
                HttpManager httpManager = new HttpManager(requestBuilder);
                Logger.Log(this, "Finish : ExchangeAuthCodeto20 Request Creation");

                httpManager.ResponseComplete += delegate(HttpResponseCompleteEventArgs eventArgs)
                {
                    Logger.Log(this, "Finish : NetworkCall : AuthCodeExchange");

                    ErrorData errorData = null;

                    if (null == eventArgs.Error)
                    {
                        Account account = null;

                        try
                        {
                            OAuth20TokenCreationResponse response = eventArgs.Response.ReadFromQueryString<OAuth20TokenCreationResponse>();
                            account = new Account();
                            account.Oauth20Token = response.Access_token;
                            account.OAuth20RefreshToken = response.Refresh_token;
                            account.TokenInfo.OAuth20TimeToLive = response.TimeToLive;
                        }
                        catch (Exception ex)
                        {
                            errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                            NoaUtility.SendSystemErrorNacEvent(ex);
                        }

                        if (null == errorData)
                        {
                            ExchangeOAuth20WithOAuth10Token(account);
                        }
                        else
                        {
                            SignInResponse(errorData, null);
                        }
                    }
                    else
                    {
                        errorData = ErrorHandler(eventArgs);
                        SignInResponse(errorData, null);
                    }
                };

                Logger.Log(this, "Start : NetworkCall : AuthCodeExchange");
                httpManager.Execute();

#if ENABLE_NAC_LOGGING
                Dictionary<string, string> nacEvent = new Dictionary<string, string>();
                nacEvent.Add("ser_o2acf_ck", ClientConfig.ConsumerKey);
                NacLogger.Log("ser_o2acf", nacEvent);
#endif
            }
            catch (Exception e)
            {
                Logger.Log(this, "Failed to create request to ExchangeAuthCodeto20");
                Logger.Log(this, e.Message + Environment.NewLine + e.StackTrace);

                ErrorData errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                SignInResponse(errorData, null);
                NoaUtility.SendSystemErrorNacEvent(e);
            }
        }

        private void ExchangeOAuth10WithOAuth10Token(Account account)
        {
            TokenStoreData tokenData = new TokenStoreData(account.Oauth10Token, account.TokenSecret, account.TokenExpiry.ToUniversalTime(), string.Empty, string.Empty, string.Empty, string.Empty);
            SignIn(string.Empty, string.Empty, tokenData);
        }

        private void ExchangeOAuth10WithOAuth20Token(Account account)
        {
            try
            {
                Logger.Log(this, "Start : OAuthExchange1.0to2.0 Request Creation");
                RequestBuilder<DataClass> requestBuilder = new RequestBuilder<DataClass>("GET", GetRestUri(RequestType.ExchangeOAuth10WithOAuth20, account.Oauth10Token), (DataClass)null, account.Oauth10Token, account.TokenSecret, null, null, true);
                Logger.Log(this, "Finish : OAuthExchange1.0to2.0 Request Creation");

                HttpManager httpManager = new HttpManager(requestBuilder);
                httpManager.ResponseComplete += delegate(HttpResponseCompleteEventArgs eventArgs)
                {
                    Logger.Log(this, "Finish : NetworkCall : Oauth10to20Exchange");

                    ErrorData errorData = null;

                    if (null == eventArgs.Error)
                    {
                        try
                        {
                            OAuth20TokenExchangeResponse response = ResponseParser.ParseDCS<OAuth20TokenExchangeResponse>(eventArgs.Response);
                            account.Oauth20Token = response.AccessToken;
                            account.OAuth20RefreshToken = response.RefreshToken;
                            account.TokenInfo.OAuth20TokenExpiry = account.TokenInfo.OAuth10TokenExpiry;
                            account.TokenInfo.OAuth20TimeToLive = account.TokenInfo.OAuth10TimeToLive;
                        }
                        catch (Exception ex)
                        {
                            errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                            NoaUtility.SendSystemErrorNacEvent(ex);
                        }

                        SignInResponse(errorData, account);
                    }
                    else
                    {
                        errorData = ErrorHandler(eventArgs);
                        SignInResponse(errorData, null);
                    }
                };

                Logger.Log(this, "Start : NetworkCall : Oauth10to20Exchange");
                httpManager.Execute();

#if ENABLE_NAC_LOGGING
                Dictionary<string, string> nacEvent = new Dictionary<string, string>();
                nacEvent.Add("ser_o1o2x_ck", ClientConfig.ConsumerKey);
                NacLogger.Log("ser_o1o2x", nacEvent);
#endif
            }
            catch (Exception e)
            {
                Logger.Log(this, "Failed to create request to ExchangeOAuth10WithoAuth20");
                Logger.Log(this, e.Message + Environment.NewLine + e.StackTrace);

                ErrorData errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                SignInResponse(errorData, null);
                NoaUtility.SendSystemErrorNacEvent(e);
            }
        }

        private void ExchangeOAuth20WithOAuth10Token(Account account, string consumerKey = null, string consumerSecret = null)
        {
            try
            {
                bool isSignInCalledByAnotherClient = !string.IsNullOrEmpty(consumerKey);
                Logger.Log(this, "Start : OAuthExchange2.0to1.0 Request Creation");
                RequestBuilder<DataClass> requestBuilder = new RequestBuilder<DataClass>("GET", GetRestUri(RequestType.ExchangeOAuth20WithOAuth10, account.Oauth20Token), null, null, null, consumerKey, consumerSecret, true);
                
                HttpManager httpManager = new HttpManager(requestBuilder);
                Logger.Log(this, "Finish : OAuthExchange2.0to1.0 Request Creation");
                httpManager.ResponseComplete += delegate(HttpResponseCompleteEventArgs eventArgs)
                {
                    Logger.Log(this, "Finish : NetworkCall : Oauth20to10Exchange");

                    if (null != SignInResponse)
                    {
                        ErrorData errorData = null;

                        if (null == eventArgs.Error)
                        {
                            bool exceptionOccured = false;
                            Account fetchedAccount = null;

                            try
                            {
                                TokenInfoResponse response = ResponseParser.ParseDCS<TokenInfoResponse>(eventArgs.Response);
                                fetchedAccount = new Account(response.TokenInfo, response.UserInfo);
                            }
                            catch (Exception ex)
                            {
                                errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                                exceptionOccured = true;
                                NoaUtility.SendSystemErrorNacEvent(ex);
                            }

                            if (false == exceptionOccured)
                            {
                                fetchedAccount.Oauth20Token = account.Oauth20Token;
                                fetchedAccount.OAuth20RefreshToken = account.OAuth20RefreshToken;
                                fetchedAccount.TokenInfo.OAuth20TokenExpiry = fetchedAccount.TokenInfo.OAuth10TokenExpiry;
                                fetchedAccount.HasAcceptedPrivacyPolicy = account.HasAcceptedPrivacyPolicy;
                                fetchedAccount.HasAcceptedServiceSpecificTos = account.HasAcceptedServiceSpecificTos;
                                fetchedAccount.HasAcceptedTos = account.HasAcceptedTos;

                                if (isSignInCalledByAnotherClient)
                                {
                                    ExchangeOAuth10WithOAuth10Token(fetchedAccount);
                                    if (null != SignInResponseForSpecificClient)
                                    {
                                        SignInResponseForSpecificClient(consumerKey, fetchedAccount);
                                    }
                                }
                                else
                                {
                                    SignInResponse(errorData, fetchedAccount);
                                }
                            }
                            else
                            {
                                SignInResponse(errorData, null);
                            }
                        }
                        else
                        {
                            errorData = ErrorHandler(eventArgs);
                            SignInResponse(errorData, null);
                        }
                    }
                };

                Logger.Log(this, "Start : NetworkCall : Oauth20to10Exchange");
                httpManager.Execute();

#if ENABLE_NAC_LOGGING
                Dictionary<string, string> nacEvent = new Dictionary<string, string>();
                nacEvent.Add("ser_o2o1x_ck", ClientConfig.ConsumerKey);
                NacLogger.Log("ser_o2o1x", nacEvent);
#endif
            }
            catch (Exception e)
            {
                Logger.Log(this, "Failed to create request for ExchangeOAuth20WithOAuth10");
                Logger.Log(this, e.Message + Environment.NewLine + e.StackTrace);

                ErrorData errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                SignInResponse(errorData, null);
                NoaUtility.SendSystemErrorNacEvent(e);
            }
        }

        private ErrorData ErrorHandler(HttpResponseCompleteEventArgs eventArgs)
        {
            ErrorData errorData = null;
            try
            {
                if (eventArgs.Error.GetType() == typeof(NetworkUnAvailableException))
                {
                    errorData = new ErrorData("networkUnAvailable", string.Empty, string.Empty);
                }
                else if (eventArgs.Error.GetType() == typeof(NetworkTimeoutException))
                {
                    errorData = new ErrorData("networkTimeout", string.Empty, string.Empty);
                }
                else if (eventArgs.Error.GetType() == typeof(DeviceTimeOutOfSyncException))
                {
                    errorData = new ErrorData("Device Time out of sync", string.Empty, string.Empty);
                }
                else if (!string.IsNullOrEmpty(eventArgs.Response))
                {
                    errorData = new ErrorData();
                    errorData = ResponseParser.ParseDCS<ErrorData>(eventArgs.Response);
                }
                else 
                {
                    errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                }
            }
            catch (Exception ex)
            {
                errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                NoaUtility.SendSystemErrorNacEvent(ex);
            }
            return errorData == null ? new ErrorData("errorUnknown", string.Empty, string.Empty) : errorData;
        }
    }
}
