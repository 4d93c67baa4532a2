/*
 * Asks the NoA server which pre-installed NoA account, if any, exists. RetreivePreAccount POSTs an
 * AutoDetectRequestData to the autodetection resource and attaches a handler. On success the
 * handler parses the reply into PreAccountData; on failure it maps the failure to an ErrorData. In
 * both cases it raises PreAccountDetectionCompleted with the error and the data.
 */
using System;
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities.NAC;
using PreAccountData = Nokia.Noa.Sdk.Data.PreAccountData;

namespace Nokia.Noa.Sdk.Core
{
    /// <summary>
    /// Pre account detection
    /// </summary>
    internal class PreAccountDetection
    {
        ///<summary>
        ///PreAccountDetection callback event 
        ///</summary>
        private PreAccountDetectionResponseHandler _preAccountDetectionCompleted;
        /// <summary>
        /// Handlers are kept in the private delegate, which is invoked with an error and a
        /// PreAccountData.
        /// </summary>
        internal event PreAccountDetectionResponseHandler PreAccountDetectionCompleted
        {
            add { _preAccountDetectionCompleted += value; }
            remove { _preAccountDetectionCompleted -= value; }
        }

        /// <summary>
        /// Get the restresource uri
        /// </summary>
        /// <returns></returns>
        private static string GetRestUri()
        {
            // The resource has no path parameters; the request body carries all the input.
            return ClientConfig.ServerUrl + "autodetection";
        }

        /// <summary>
        /// Get the type of pre-installed NoA account
        /// </summary>
        internal void RetreivePreAccount()
        {
            try
            {
                // The body needs no caller input; AutoDetectRequestData is built with its default
                // constructor.
                var requestData = new AutoDetectRequestData();
                var requestBuilder = new RequestBuilder<DataClass>("POST", GetRestUri(), requestData, null, null, null, null, true);

                var httpManager = new HttpManager(requestBuilder);
                httpManager.ResponseComplete += eventArgs =>
                {
                    Logger.Log(this, "Finish : NetworkCall : AutoDetect");
                    if (_preAccountDetectionCompleted != null)
                    {
                        PreAccountData preAccount = null;
                        ErrorData error = null;

                        try
                        {
                            // On success error stays null and preAccount holds whatever the parser
                            // returns for the response.
                            if (eventArgs.Error == null)
                            {
                                preAccount = ResponseParser.ParseDCS<PreAccountData>(eventArgs.Response);
                            }
                            else
                            {


                                // Exact runtime-type checks map known transport failures to fixed
                                // codes. Otherwise a non-empty body is parsed as ErrorData,
                                // falling back to errorUnknown when parsing returns null, and an
                                // empty body also gives errorUnknown.
                                if (eventArgs.Error.GetType() == typeof(NetworkUnAvailableException))
                                {
                                    error = new ErrorData("networkUnAvailable", String.Empty, String.Empty);
                                }
                                else if (eventArgs.Error.GetType() == typeof(NetworkTimeoutException))
                                {
                                    error = new ErrorData("networkTimeout", String.Empty, String.Empty);
                                }
                                else if (eventArgs.Error.GetType() == typeof(DeviceTimeOutOfSyncException))
                                {
                                    error = new ErrorData("Device Time out of sync", String.Empty, String.Empty);
                                }
                                else if (!string.IsNullOrEmpty(eventArgs.Response))
                                {
                                    error = new ErrorData();
                                    error = ResponseParser.ParseDCS<ErrorData>(eventArgs.Response) ?? new ErrorData("errorUnknown", String.Empty, String.Empty);
                                }
                                else
                                {
                                    error = new ErrorData("errorUnknown", String.Empty, String.Empty);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // If parsing throws, subscribers get errorUnknown, and preAccount is
                            // null unless it was already assigned.
                            error = new ErrorData("errorUnknown", String.Empty, String.Empty);
                            NoaUtility.SendSystemErrorNacEvent(e);
                        }

                        // Subscribers receive both values; on a failed response preAccount is
                        // null.
                        this._preAccountDetectionCompleted(error, preAccount);
                    }
                };
                Logger.Log(this, "Start : NetworkCall : AutoDetect");
                httpManager.Execute();
            }
            catch (Exception ex)
            {
                Logger.Log(this, "Failed to create auto-detection request");
                Logger.Log(this, ex.Message + Environment.NewLine + ex.StackTrace);

                var error = new ErrorData("errorUnknown", String.Empty, String.Empty);

                // A failure to build or start the request reports errorUnknown with no account
                // data.
                this._preAccountDetectionCompleted(error, null);

                NoaUtility.SendSystemErrorNacEvent(ex);
            }
        }
    }
}
