/*
 * Fetches the linked account's profile from the server and reports the outcome through an event.
 * RetrieveProfileInfoData reads the account id, OAuth token and secret from the shared session,
 * builds a GET request for the GetRestUri address and hands it to an HttpManager. When the
 * response arrives, success stores the parsed profile on the session account and raises the event
 * with a null error; a failure raises it with an ErrorData instead. The session account must be
 * set before the call.
 */
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using System;

namespace Nokia.Noa.Sdk.Core
{
    /// <summary>
    /// This class handles retrieves the profile data used in login screens
    /// </summary>
    class ProfileManager
    {
        /// <summary>
        /// On device download complete, the event will be raised
        /// </summary>
        internal event NoaGenericResponseHandler RetrieveProfileInfoResponse;

        /// <summary>
        /// Base path to DCS to create request URL
        /// </summary>
        private string GetRestUri(string accountID)
        {
            // No separator is inserted: for account id 42 the result is ServerUrl immediately
            // followed by accounts/42/profile.
            return ClientConfig.ServerUrl + "accounts/" + accountID + "/profile";
        }
        /// <summary>
        /// This function downloads the profile data configured
        /// under current linked account.
        /// **Method of account to be configured prior to calling this method**
        /// The result is notified through an event.
        /// </summary>
        internal void RetrieveProfileInfoData()
        {
            try
            {
                Logger.Log(this, "Start : ProfileInfo request creation");
                // The session account is read three times here; if the session holds no account
                // this throws, and the outer catch reports errorUnknown.
                RequestBuilder<DataClass> requestBuilder = new RequestBuilder<DataClass>(
                    "GET"/*Method*/, GetRestUri(PersistentDataHandler.Instance.Session.Account.AccountId)/*URL*/,
                    null/*Data*/, PersistentDataHandler.Instance.Session.Account.Oauth10Token, PersistentDataHandler.Instance.Session.Account.TokenSecret, null, null, true);
                Logger.Log(this, "Finish : ProfileInfo request creation");

                HttpManager httpManager = new HttpManager(requestBuilder);
                // Runs when the HTTP call finishes. All work, including storing the profile,
                // happens only if the event has a subscriber, so with no subscriber the session
                // profile is left unchanged.
                httpManager.ResponseComplete += (HttpResponseCompleteEventArgs eventArgs) =>
                {
                    if (RetrieveProfileInfoResponse != null)
                    {
                        Logger.Log(this, "Finish : NetworkCall : ProfileDownload");
                        ErrorData error = null;
                        try
                        {
                            // On success error stays null, and that null is what tells the
                            // subscriber the profile was stored on the session account.
                            if (eventArgs.Error == null)
                            {
                                ProfileRetreivalResponse response = ResponseParser.ParseDCS<ProfileRetreivalResponse>(eventArgs.Response);
                                PersistentDataHandler.Instance.Session.Account.ProfileInfo = response.ProfileData;
                            }
                            else
                            {
                                // These are exact type comparisons, so a subclass of these
                                // exceptions does not match and falls through to the response-body
                                // checks.
                                if (eventArgs.Error.GetType() == typeof(NetworkUnAvailableException))
                                {
                                    error = new ErrorData("networkUnAvailable", string.Empty, string.Empty);
                                }
                                else if (eventArgs.Error.GetType() == typeof(NetworkTimeoutException))
                                {
                                    error = new ErrorData("networkTimeout", string.Empty, string.Empty);
                                }
                                else if (eventArgs.Error.GetType() == typeof(DeviceTimeOutOfSyncException))
                                {
                                    error = new ErrorData("Device Time out of sync", string.Empty, string.Empty);
                                }
                                else if (!string.IsNullOrEmpty(eventArgs.Response))
                                {
                                    error = new ErrorData();
                                    // The error body is parsed as ErrorData; a null parse result
                                    // becomes errorUnknown.
                                    error = ResponseParser.ParseDCS<ErrorData>(eventArgs.Response) ?? new ErrorData("errorUnknown", string.Empty, string.Empty);
                                }
                                else
                                {
                                    error = new ErrorData("errorUnknown", string.Empty, string.Empty);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure while parsing either a success or an error response is
                            // reported as errorUnknown and also sent as a system error event.
                            error = new ErrorData("errorUnknown", string.Empty, string.Empty);
                            NoaUtility.SendSystemErrorNacEvent(ex);
                        }
                        // Raised once per completed response, with null on success.
                        RetrieveProfileInfoResponse(error);
                    }
                };
                Logger.Log(this, "Start : NetworkCall : ProfileDownload");
                // Execute is inside the try, so an exception it throws synchronously goes to the
                // catch below rather than to the callback.
                httpManager.Execute();
            }
            catch (Exception e)
            {
                Logger.Log(this, "Failed to create profile info request");
                Logger.Log(this, e.Message + Environment.NewLine + e.StackTrace);
                // Subscribers are notified before the system error event is sent.
                ErrorData error = new ErrorData("errorUnknown", string.Empty, string.Empty);
                if (RetrieveProfileInfoResponse != null)
                {
                    RetrieveProfileInfoResponse(error);
                }
                NoaUtility.SendSystemErrorNacEvent(e);
            }
        }
    }
}
