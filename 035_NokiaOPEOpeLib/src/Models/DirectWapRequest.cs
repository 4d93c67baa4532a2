/*
 * Sends an asynchronous GET to an operator billing URL and reports the outcome through one
 * callback. The callback gets either an HTTP status code with a null exception, or a null status
 * with the exception. Error replies from the server still count as a status, because the
 * WebException's response is unwrapped. Setup failures invoke the callback on the calling thread;
 * otherwise it runs from the asynchronous response callback.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using Microsoft.Phone.Net.NetworkInformation;

#endregion

namespace Nokia.OPE.OpeLib.Models
{
    public class DirectWapRequest
    {
        public static void Execute(
            string operatorBillingUrl,
            Action<HttpStatusCode?, Exception> callback)
        {
            try
            {
                var webRequest =
                    (HttpWebRequest)
                    WebRequest.CreateHttp(operatorBillingUrl);

                // None places no restriction on which network interface carries the request.
                webRequest.SetNetworkRequirement(
                    NetworkSelectionCharacteristics.None);

                webRequest.BeginGetResponse(x =>
                {
                    try
                    {
                        var response =
                            webRequest.EndGetResponse(x) as HttpWebResponse;

                        LogResponseContent(response);

                        callback(response.StatusCode, null);
                    }
                    catch (Exception ex)
                    {
                        var webException = ex as WebException;
                        // A WebException that carries a response means the server answered with an
                        // error status such as 404, so that status is passed on instead of the
                        // exception.
                        if (webException != null)
                        {
                            var response = webException.Response as HttpWebResponse;

                            if (response != null)
                            {
                                LogResponseContent(response);

                                callback(response.StatusCode, null);
                                // Returning here keeps the callback from being invoked a second
                                // time below.
                                return;
                            }
                        }

                        callback(null, ex);
                    }
                }, null);
            }
            catch (Exception e)
            {
                callback(null, e);
            }
        }

        /// <summary>
        /// Calls to this method are compiled only when LOGGING_ENABLED or DEBUG is defined.
        /// </summary>
        [Conditional("LOGGING_ENABLED")]
        [Conditional("DEBUG")]
        private static void LogResponseContent(HttpWebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
            }
        }
    }
}
