/*
 * Sends account-registration and captcha requests to the configured server as signed POSTs, and
 * reports each outcome through a TaskCompletionSource passed to the constructor. The constructor's
 * flag puts that source in one of two task fields, so an instance has a task only for the method
 * that matches the flag. Register turns a successful reply into an Account and passes the same
 * task to TokenExchangeHandler instead of completing it. FetchCaptcha stores the parsed reply for
 * CaptchaData and completes its own task on every path.
 */
using System;
using System.Threading.Tasks;
using Nokia.Noa.Sdk;
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Common;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.ProtocolSerializerClasses;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.HttpTransfer;
using HttpResponseCompleteEventArgs = Nokia.Noa.Sdk.HttpTransfer.HttpResponseCompleteEventArgs;
using RegistrationResponse = Nokia.Noa.Sdk.Data.ProtocolSerializerClasses.RegistrationResponse;

namespace Nokia.Noa.Sdk.Core
{
    internal class RegistrationHandler:CoreHandler
    {
        /// <summary>
        /// Completion source for Register; it is null when the handler was built with fetchCaptcha
        /// true.
        /// </summary>
        private TaskCompletionSource<NoaErrorPrivate> _registrationTask = null;

        /// <summary>
        /// Completion source for FetchCaptcha; it is null when the handler was built for
        /// registration.
        /// </summary>
        private TaskCompletionSource<NoaErrorPrivate> _captchaTask = null;

        /// <summary>
        /// Null until FetchCaptcha parses a reply, and null again if that parse returns null.
        /// </summary>
        private CaptchaResponse _captchaData;

        /// <summary>
        /// Parameterized constructor to inititate the handler
        /// </summary>
        /// <param name="completionTask">Awaitable task to that would provide results to caller</param>
        /// <param name="fetchCaptcha">True if the task is used for fetching a captcha, false for registration</param>
        internal RegistrationHandler(TaskCompletionSource<NoaErrorPrivate> completionTask, bool fetchCaptcha = false)
        {
            if (fetchCaptcha)
            {
                _captchaTask = completionTask;
            }
            else
            {
                _registrationTask = completionTask;
            }
        }

        /// <summary>
        /// Only meaningful after the captcha task has completed with Success.
        /// </summary>
        internal CaptchaResponse CaptchaData
        {
            get
            {
                return _captchaData;
            }
        }
        #region Private Methods
        /// <summary>
        /// Returns the complete Uri to be used for the registration or captcha request
        /// </summary>
        /// <returns>Complete string specifying restful api to use for DCS server for registration of new account</returns>
        private string GetRestUri(bool isCaptchaRequest = false)
        {
            // ServerUrl is joined without a separator, so it must end with '/'; for example, a
            // ServerUrl ending in '/' gives "<ServerUrl>rest/1.0/captchas".
            if (isCaptchaRequest)
            {
                return ClientConfiguration.ServerUrl + "rest/1.0/captchas";
            }
            else
            {
                return ClientConfiguration.ServerUrl + "rest/1.0/accounts";
            }
        }
        #endregion
        /// <summary>
        /// Because this is async void, callers cannot await it and must await _registrationTask.
        /// Any exception outside the inner try is caught below and becomes UnknownError.
        /// </summary>
        internal async void Register(RegistrationData regData)
        {
            try
            {
                //Create registration request
                Logger.Log(this, "Start : Registration request Creation");
                OAuth10Request request = new OAuth10Request("POST", GetRestUri());
                request.CreateRequest<RegistrationRequestData>(new RegistrationRequestData(regData, null));
                Logger.Log(this, "Finish : Registration request Creation");

                Logger.Log(this, "Start : Registration request send");
                NetworkManager restMgr = new NetworkManager();
                // The error code carried in restResp.Error chooses which of the handling steps
                // below run.
                HttpResponseCompleteEventArgs restResp = await restMgr.InitiateRequest(request);
                Logger.Log(this, "Finish : Registration request send");
                
                Logger.Log(this, "Start : Registration response handling");
                NoaErrorPrivate errorResp = restResp.Error;
                // Success here covers only the transport; the body must still parse and contain
                // TokenInfo, otherwise the code becomes UnknownError.
                if (errorResp == NoaErrorPrivate.Success)
                {
                    try
                    {
                        RegistrationResponse regRespObj = NoaResponse.ParseDCS<RegistrationResponse>(restResp.Response);
                        Account acntInfo = null;
                        if (regRespObj.TokenInfo != null)
                        {
                            // Account info filled from RegistrationResponse object to be passed to TokenExchangeHandler for subsequnet operations
                            acntInfo = new Account();
                            acntInfo.TokenInfo = regRespObj.TokenInfo;
                            acntInfo.UserInfo = regRespObj.UserInfo;
                            // If the reply has TokenInfo but no UserInfo, this assignment throws,
                            // and the inner catch maps that to UnknownError.
                            acntInfo.UserInfo.TermsInfo = regRespObj.TermsInfo;

                            //Exchange Oauth 1.0 token with Oauth 2.0 token for further communication
                            TokenExchangeHandler tokenExchangeHandler = new TokenExchangeHandler(_registrationTask);
                            // On this path errorResp stays Success, so the blocks below neither
                            // set nor fault _registrationTask; the token exchange handler receives
                            // the task instead.
                            tokenExchangeHandler.ExchangeOAuth10WithOAuth20Token(acntInfo, regData.UserDataFields,true);
                        }
                        else
                        {
                            errorResp = NoaErrorPrivate.UnknownError;
                        }
                    }
                    catch (Exception)
                    {
                        errorResp = NoaErrorPrivate.UnknownError;
                    }
                }

                // The server sent an error body. The registration-specific format is tried first,
                // then the generic ErrorResponse format. If either parse throws, the outer catch
                // reports UnknownError.
                if (errorResp == NoaErrorPrivate.ErrorInResponse)
                {
                    RegistrationResponse errResponseObj = NoaResponse.ParseDCS<RegistrationResponse>(restResp.Response);
                    if (errResponseObj != null)
                    {
                        // If the parsed object has no RegistrationError, this line throws, and the
                        // outer catch turns that into UnknownError.
                        errorResp = errResponseObj.RegistrationError.Error;
                    }
                    else
                    {
                        ErrorResponse err = NoaResponse.ParseDCS<ErrorResponse>(restResp.Response);
                        if (err != null)
                        {
                            errorResp = err.MapErrorCodeToNoaErrorPrivate();
                        }
                        else
                        {
                            errorResp = NoaErrorPrivate.UnknownError;
                        }
                    }
                }

                if (errorResp != NoaErrorPrivate.Success)
                {
                    // A configuration error faults the task rather than returning a code, so code
                    // awaiting it sees a NoaInternalException thrown.
                    if (errorResp == NoaErrorPrivate.InvalidClientConfiguration)
                    {
                        NoaInternalException ex = new NoaInternalException(NoaErrorPrivate.InvalidClientConfiguration, null, null);
                        _registrationTask.SetException(ex);
                        return;
                    }
                    else
                    {
                        _registrationTask.SetResult(errorResp);
                    }                    
                }

                // Reached on the success hand-off and on the result path, but not after the
                // exception path's early return.
                Logger.Log(this, "Finish : Registration response handling");

            }
            catch (Exception)
            {
                // Catches failures from building the request, from the network call and from
                // parsing error replies, so the awaiting caller still receives a result.
                _registrationTask.SetResult(NoaErrorPrivate.UnknownError);
                return;
            }

        }

        /// <summary>
        /// Follows the same flow as Register, except that a successful parse completes _captchaTask
        /// here with Success instead of handing it on.
        /// </summary>
        internal async void FetchCaptcha()
        {
            try
            {
                //Create captcha request
                Logger.Log(this, "Start : Captcha request Creation");
                OAuth10Request request = new OAuth10Request("POST", GetRestUri(true));
                request.CreateRequest<CaptchaRequestData>(new CaptchaRequestData());
                Logger.Log(this, "Finish : Captcha request Creation");

                Logger.Log(this, "Start : Captcha request send");
                NetworkManager restMgr = new NetworkManager();
                HttpResponseCompleteEventArgs restResp = await restMgr.InitiateRequest(request);
                Logger.Log(this, "Finish : Captcha request send");

                Logger.Log(this, "Start : Captcha response handling");
                NoaErrorPrivate errorResp = restResp.Error;
                if (errorResp == NoaErrorPrivate.Success)
                {
                    try
                    {
                        // The field is assigned before the null check, so a failed parse leaves
                        // CaptchaData null.
                        _captchaData = NoaResponse.ParseDCS<CaptchaResponse>(restResp.Response);

                        if (_captchaData == null)
                        {
                            errorResp = NoaErrorPrivate.UnknownError;
                        }
                    }
                    catch (Exception)
                    {
                        errorResp = NoaErrorPrivate.UnknownError;
                    }
                }

                // Unlike registration, captcha errors are read only in the generic ErrorResponse
                // format.
                if (errorResp == NoaErrorPrivate.ErrorInResponse)
                {
                    ErrorResponse err = NoaResponse.ParseDCS<ErrorResponse>(restResp.Response);
                    if (err != null)
                    {
                        errorResp = err.MapErrorCodeToNoaErrorPrivate();
                    }
                    else
                    {
                        errorResp = NoaErrorPrivate.UnknownError;
                    }
                }

                // Faulting the task and returning here skips the final log line.
                if (errorResp == NoaErrorPrivate.InvalidClientConfiguration)
                {
                    NoaInternalException ex = new NoaInternalException(NoaErrorPrivate.InvalidClientConfiguration, null, null);
                    _captchaTask.SetException(ex);
                    return;
                }

                // For example, a parsed captcha gives Success, and the caller then reads
                // CaptchaData; a server error gives its mapped code, and a parse failure gives
                // UnknownError.
                _captchaTask.SetResult(errorResp);

                Logger.Log(this, "Finish : Captcha response handling");

            }
            catch (Exception)
            {
                // Any exception outside the inner try, including one from the network call, ends
                // with UnknownError, so the awaiting caller is not left waiting.
                _captchaTask.SetResult(NoaErrorPrivate.UnknownError);
                return;
            }
        }
    }
}
