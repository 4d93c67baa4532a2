using System;
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using CaptchaData = Nokia.Noa.Sdk.Data.SerializationClasses.CaptchaData;

namespace Nokia.Noa.Sdk.Core
{
    /// <summary>
    /// Asks the service for a new captcha (POST captchas) and reports its id and image, or the
    /// error, through CaptchaResponseCompleted.
    /// </summary>
    internal class Captcha
    {
        internal event NoaGenericResponseHandler2<CaptchaData> CaptchaResponseCompleted;

        internal void CreateCaptcha()
        {
            try
            {
                var requestBuilder = new RequestBuilder<DataClass>("POST", ClientConfig.ServerUrl + "captchas", new CaptchaRequestData());
                var httpManager = new HttpManager(requestBuilder);
                httpManager.ResponseComplete += eventArgs =>
                {
                    Logger.Log(this, "Finish : NetworkCall : Captcha");
                    ErrorData error = null;
                    CaptchaData captcha = null;
                    try
                    {
                        if (eventArgs.Error == null)
                        {
                            captcha = ResponseParser.ParseDCS<CaptchaData>(eventArgs.Response);
                            if (captcha == null)
                            {
                                error = new ErrorData("errorUnknown", string.Empty, string.Empty);
                            }
                        }
                        else
                        {
                            error = ErrorFromResponse(eventArgs);
                        }
                    }
                    catch (Exception e)
                    {
                        error = new ErrorData("errorUnknown", string.Empty, string.Empty);
                        NoaUtility.SendSystemErrorNacEvent(e);
                    }
                    Raise(error, captcha);
                };
                Logger.Log(this, "Start : NetworkCall : Captcha");
                httpManager.Execute();
            }
            catch (Exception ex)
            {
                NoaUtility.SendSystemErrorNacEvent(ex);
                Raise(new ErrorData("errorUnknown", string.Empty, string.Empty), null);
            }
        }

        private void Raise(ErrorData error, CaptchaData captcha)
        {
            var handler = CaptchaResponseCompleted;
            if (handler != null)
            {
                handler(error, captcha);
            }
        }

        /// <summary>The error of a failed request: the network failure, or the service's error answer.</summary>
        internal static ErrorData ErrorFromResponse(HttpResponseCompleteEventArgs eventArgs)
        {
            if (eventArgs.Error is NetworkUnAvailableException)
            {
                return new ErrorData("networkUnAvailable", string.Empty, string.Empty);
            }
            if (eventArgs.Error is NetworkTimeoutException)
            {
                return new ErrorData("networkTimeout", string.Empty, string.Empty);
            }
            if (eventArgs.Error is DeviceTimeOutOfSyncException)
            {
                return new ErrorData("Device Time out of sync", string.Empty, string.Empty);
            }
            if (!string.IsNullOrEmpty(eventArgs.Response))
            {
                var parsed = ResponseParser.ParseDCS<ErrorData>(eventArgs.Response);
                if (parsed != null)
                {
                    return parsed;
                }
            }
            return new ErrorData("errorUnknown", string.Empty, string.Empty);
        }
    }
}
