/*
 * Signs a user in through a partner identity provider and, when the server answers with a Nokia
 * account id, swaps that account's OAuth 1.0 token for an OAuth 2.0 token before reporting back.
 * SignIn posts the credentials, and its response handler either reports at once (HTTP error, parse
 * failure or no account id) or passes the parsed data to ExchangeOAuth10WithOAuth20Token. That
 * method fills the OAuth 2.0 fields on the same data object and then reports. Every outcome,
 * including a failure to build either request, goes out through the PartnerAuthenticationResponse
 * event as an error/data pair. ErrorHandler turns transport failures and server error bodies into
 * ErrorData.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Nokia.Noa.Sdk.Communication;
using Nokia.Dormevo.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Dormevo.Sdk.Protocol;
using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities.NAC;
using Nokia.Dormevo.Sdk.Interface;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using PartnerAuthenticationResponseData = Nokia.Noa.Sdk.Data.SerializationClasses.PartnerAuthenticationResponseData;

namespace Nokia.Dormevo.Sdk.Core
{
    /// <summary>
    /// The API's which support partner registration and authentication.
    /// </summary>
    internal class PartnerAuthentication
    {
        #region Event Handler registration

        /// <summary>
        /// Event for PartnerAuthenticationResponse
        /// </summary>
        private event NoaGenericResponseHandler2<PartnerAuthenticationResponseData> _partnerAuthenticationResponse;

        /// <summary>
        /// Event for PartnerAuthenticationResponse.
        /// </summary>
        internal event NoaGenericResponseHandler2<PartnerAuthenticationResponseData> PartnerAuthenticationResponse
        {
            add
            {
                _partnerAuthenticationResponse += value;
            }
            remove
            {
                _partnerAuthenticationResponse -= value;
            }
        }

        #endregion

        #region private/internal methods

        /// <summary>
        /// The method to get the REST URL to be invoked based on the request type
        /// </summary>
        /// <param name="reqType">The current REST URL which is getting executed</param>
        /// <param name="partnerId">The partner identifier</param>
        /// <param name="token">The token unique id</param>
        /// <returns>
        /// restUrl to be called
        /// </returns>
        private string GetRestUri(RequestType reqType, string partnerId = null, string token = null)
        {
            // For a partnerId of "p1", the URL is the configured server URL followed by
            // "externalIdentities/p1/tokenCreation".
            if (reqType == RequestType.PartnerSignIn)
            {
                return ClientConfig.ServerUrl + "externalIdentities/" + partnerId + "/tokenCreation";
            }
            else if (reqType == RequestType.ExchangeOAuth10With20)
            {
                // The OAuth 1.0 token is placed in the path itself, giving
                // "tokens/<token>/oauth20" after the server URL.
                return ClientConfig.ServerUrl + "tokens/" + token + "/oauth20";
            }
            // Reached only for a value outside the two RequestType members.
            return null;
        }

        /// <summary>
        /// Method to signin with creditials belonging to a partner.
        /// </summary>
        /// <param name="partnerId">partnerId</param>
        /// <param name="user">user</param>
        /// <param name="password">password</param>
        /// <param name="partnerDetails">partnerDetails</param>
        internal void SignIn(string partnerId, string user, string password, List<KeyValuePair<string, string>> partnerDetails)
        {
            try
            {
                                // If building this request data throws, the outer catch reports
                                // errorUnknown with null data, and no network call is made.
                                ExternalSignInRequestData data = new ExternalSignInRequestData(partnerId, user, password, partnerDetails);

                //// submit a login request to the server
                Logger.Log(this, "Start : IDP Sign in request creation");
                // The credentials go to the server as the body of a POST to the partner's
                // tokenCreation URL.
                RequestBuilder<DataClass> builder = new RequestBuilder<DataClass>
                    ("POST",
                    GetRestUri(RequestType.PartnerSignIn, partnerId),
                    data);
                Logger.Log(this, "Finish : IDP Sign in request creation");

                HttpManager httpMgr = new HttpManager(builder);
                // Runs when the HTTP call completes. If nothing is subscribed, the whole block is
                // skipped, including the token exchange and the error reporting.
                httpMgr.ResponseComplete += (HttpResponseCompleteEventArgs eventArgs) =>
                                {
                                        Logger.Log(this, "Finish : NetworkCall : SignInIdp");
                                        if (_partnerAuthenticationResponse != null)
                                        {
                                            //// get the error data from the eventargs
                                            ErrorData errorData = null;

                                            // Stays null on the error path, so subscribers get an
                                            // ErrorData with no response data.
                                            PartnerAuthenticationResponseData responseData = null;
                                            try
                                            {
                                                if (eventArgs.Error == null)
                                                {
                                                    responseData = new PartnerAuthenticationResponseData();
                                                    // The parsed server reply replaces the instance
                                                    // created on the line above.
                                                    responseData = ResponseParser.ParseDCS<PartnerAuthenticationResponseData>(eventArgs.Response);

                                                    //// check if the sign in and validation passed successfully
                                                    if (responseData.NokiaAccountProfile != null && !string.IsNullOrEmpty(responseData.NokiaAccountProfile.AccountId))
                                                    {
                                                        //// this is done to protect the user name being spoofed by the HUB
                                                        //// For PSA we get the user and do not trust HUB
                                                        responseData.NokiaAccountProfile.SignedInUserName = user;

                                                        //// PSA SDK stamps LastSignInTimestamp
                                                        responseData.NokiaAccountProfile.LastSignInTimestamp = eventArgs.ServerTimestamp;

                                                        // The event is not raised on this path; it is raised
                                                        // by the exchange once the OAuth 2.0 token request
                                                        // finishes or fails.
                                                        ExchangeOAuth10WithOAuth20Token(responseData);
                                                    }
                                                    else
                                                    {
                                                        // A reply without a Nokia account id is reported
                                                        // with a null error, so a partner sign-in with no
                                                        // linked account counts as success here, and the
                                                        // caller reads the returned data.
                                                        _partnerAuthenticationResponse(errorData, responseData);
                                                    }
                                                }
                                                else
                                                {
                                                    //// check the type of exception and create an errordata object accordingly
                                                    errorData = ErrorHandler(eventArgs);
                                                    // Transport failures and server error replies both
                                                    // reach subscribers through ErrorHandler's
                                                    // translation.
                                                    _partnerAuthenticationResponse(errorData, responseData);
                                                }
                                            }
                                            catch (Exception e)
                                            {
                                                //// if the exception is due to parsing an error create corresponding errordata and return that to user
                                                errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                                                // Any exception inside the try lands here, including
                                                // one thrown by a subscriber at the lines above. The
                                                // event is then raised again with errorUnknown and
                                                // whatever data had been parsed so far.
                                                _partnerAuthenticationResponse(errorData, responseData);
                                                // The exception is also sent out as a system error
                                                // NAC event, alongside the errorUnknown sent to
                                                // subscribers.
                                                NoaUtility.SendSystemErrorNacEvent(e); 
                                            }
                                        }
                                    };
                Logger.Log(this, "Start : NetworkCall : SignInIdp");
                // The ResponseComplete handler has to be attached before Execute so the completion
                // is not missed.
                httpMgr.Execute();
                // This NAC event is logged after Execute returns, whatever the later response
                // turns out to be.
                NacLogger.Log("ser_safbext", null);
            }
            catch (Exception ex)
            {
                Logger.Log(this, "Failed to create request to SignIn in federation");
                Logger.Log(this, ex.Message + Environment.NewLine + ex.StackTrace);
                ErrorData errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                // A failure while building or starting the request reaches subscribers as
                // errorUnknown with null data.
                _partnerAuthenticationResponse(errorData, null);
                NoaUtility.SendSystemErrorNacEvent(ex);                
            }
        }

        /// <summary>
        /// Method to handle the exception
        /// </summary>
        /// <param name="eventArgs">eventArgs holding the exception object</param>
        /// <returns>ErrorData object holding the translated error</returns>
        private ErrorData ErrorHandler(HttpResponseCompleteEventArgs eventArgs)
        {
            ErrorData errorData = null;
            try
            {
                // The check compares exact types, so a subclass of these exception types does not
                // match and falls through to parsing the response body. This assumes
                // eventArgs.Error is non-null, which holds for both callers because they call this
                // only when Error is set.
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
                    // The error key here is a spaced phrase, unlike the camel-case keys used in
                    // the other branches.
                    errorData = new ErrorData("Device Time out of sync", string.Empty, string.Empty);
                }
                else if (!string.IsNullOrEmpty(eventArgs.Response))
                {
                    errorData = new ErrorData();
                    // The server's own error payload is used when it parses. If parsing returns
                    // null, the result falls back to errorUnknown.
                    errorData = ResponseParser.ParseDCS<ErrorData>(eventArgs.Response) ?? new ErrorData("errorUnknown", string.Empty, string.Empty);
                }
                else
                {
                    // An unrecognised failure with an empty response body becomes errorUnknown.
                    errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);

                }
                return errorData;
            }
            catch (Exception e)
            {
                // If classifying or parsing the error throws, the caller still gets errorUnknown
                // rather than an exception, and the exception is sent as a NAC event.
                errorData = new ErrorData("errorUnknown", string.Empty, string.Empty);
                NoaUtility.SendSystemErrorNacEvent(e); 
                return errorData;
            }

        }


        /// <summary>
        /// Method to fetch the OAuth2.0 token using OAuth1.0 token
        /// </summary>
        /// <param name="data">PartnerAuthenticationResponseData</param>
        private void ExchangeOAuth10WithOAuth20Token(PartnerAuthenticationResponseData data) 
        { 
            try 
            { 
                Logger.Log(this, "Start : OAuthExchange1.0to2.0 Request Creation"); 
                // The GET is built with the OAuth 1.0 token and its secret as the last two
                // arguments. The same token also appears in the URL path.
                RequestBuilder<DataClass> builder = new RequestBuilder<DataClass> 
                    ("GET", 
                    GetRestUri(RequestType.ExchangeOAuth10With20, null, data.NokiaAccountProfile.Oauth10Token), 
                    null, 
                    data.NokiaAccountProfile.Oauth10Token, 
                    data.NokiaAccountProfile.TokenSecret); 
                Logger.Log(this, "Finish : OAuthExchange1.0to2.0 Request Creation"); 

                HttpManager httpMgr = new HttpManager(builder); 
                httpMgr.ResponseComplete += (HttpResponseCompleteEventArgs eventArgs) => 
                { 
                    Logger.Log(this, "Finish : NetworkCall : Oauth10to20Exchange"); 
                    // A null error marks success when the event is raised below.
                    ErrorData error = null; 
                    if (eventArgs.Error == null) 
                    { 
                        try 
                        { 
                            // If the response parses to null, the next line throws, and the catch
                            // turns that into errorUnknown.
                            OAuth20TokenExchangeResponse oAuth20Data = ResponseParser.ParseDCS<OAuth20TokenExchangeResponse>(eventArgs.Response); 
                            data.NokiaAccountProfile.Oauth20Token = oAuth20Data.AccessToken; 
                            data.NokiaAccountProfile.OAuth20RefreshToken = oAuth20Data.RefreshToken; 
                            // The OAuth 2.0 expiry and time-to-live are copied from the OAuth 1.0
                            // values rather than read from the exchange response.
                            data.NokiaAccountProfile.TokenInfo.OAuth20TokenExpiry = data.NokiaAccountProfile.TokenInfo.OAuth10TokenExpiry; 
                            data.NokiaAccountProfile.TokenInfo.OAuth20TimeToLive = data.NokiaAccountProfile.TokenInfo.OAuth10TimeToLive; 
                        } 
                        catch (Exception e) 
                        { 
                            //// if the exception is due to parsing an error create corresponding errordata and return that to user 
                            error = new ErrorData("errorUnknown", string.Empty, string.Empty); 
                            NoaUtility.SendSystemErrorNacEvent(e); 
                        } 
                    } 
                    else 
                    { 
                        //// check the type of exception and create an errordata object accordingly 
                        error = ErrorHandler(eventArgs); 
                    } 
                    // Success and failure both raise the event with the same data object. On
                    // failure, subscribers still get the sign-in profile, but its OAuth 2.0 fields
                    // may be unset.
                    _partnerAuthenticationResponse(error, data); 
                }; 
                Logger.Log(this, "Start : NetworkCall : Oauth10to20Exchange"); 
                httpMgr.Execute(); 
            } 
            catch (Exception exc) 
            { 
                Logger.Log(this, "Failed to create request for ExchangeOAuth10WithOAuth20"); 
                Logger.Log(this, exc.Message + Environment.NewLine + exc.StackTrace); 

                ErrorData errorData = new ErrorData("errorUnknown", string.Empty, string.Empty); 
                // The profile that sign-in returned is not passed on here, so subscribers get null
                // data even though sign-in succeeded.
                _partnerAuthenticationResponse(errorData, null);  
                NoaUtility.SendSystemErrorNacEvent(exc); 
            } 
        } 
        #endregion


        /// <summary>
        /// Request type
        /// </summary>
        private enum RequestType
        {
            /// <summary>
            /// The request types are used only by GetRestUri to choose which URL to build.
            /// </summary>
            PartnerSignIn,
            ExchangeOAuth10With20          
        } 
    }
}
