using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using Windows.Networking.Connectivity;

namespace Nokia.Noa.Sdk.HttpTransfer
{
    /// <summary>
    /// Sends a request of the Windows build (NoaRequest: method, address, form body and OAuth 1.0
    /// header) and answers its outcome. Redirects are not followed (303 tells the partner sign-in
    /// to link accounts). No connection gives NetworkUnavailable, no answer within 60 seconds
    /// RequestTimeOut, 401 InvalidClientConfiguration (the consumer key or secret was refused).
    /// </summary>
    internal class NetworkManager
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);

        internal async Task<HttpResponseCompleteEventArgs> InitiateRequest(NoaRequest request)
        {
            if (!IsNetworkAvailable())
            {
                return new HttpResponseCompleteEventArgs(string.Empty, NoaErrorPrivate.NetworkUnavailable, 0, DateTime.UtcNow);
            }

            using (var handler = new HttpClientHandler { AllowAutoRedirect = false })
            using (var client = new HttpClient(handler) { Timeout = Timeout })
            {
                var message = new HttpRequestMessage(new HttpMethod(request.HttpMethod.ToUpperInvariant()), request.RestUri);
                if (!string.IsNullOrEmpty(request.Header))
                {
                    message.Headers.TryAddWithoutValidation("Authorization", request.Header);
                }
                if (request.HttpMethod == "POST" || request.HttpMethod == "PUT")
                {
                    message.Content = new StringContent(request.RequestData ?? string.Empty, Encoding.UTF8, "application/x-www-form-urlencoded");
                }

                Logger.Log(this, request.HttpMethod + " " + request.RestUri);
                HttpResponseMessage response;
                try
                {
                    response = await client.SendAsync(message).ConfigureAwait(false);
                }
                catch (TaskCanceledException)
                {
                    return new HttpResponseCompleteEventArgs(string.Empty, NoaErrorPrivate.RequestTimeOut, 0, DateTime.UtcNow);
                }
                catch (HttpRequestException ex)
                {
                    Logger.Log(this, "Request failed: " + ex.Message);
                    return new HttpResponseCompleteEventArgs(string.Empty, NoaErrorPrivate.NetworkUnavailable, 0, DateTime.UtcNow);
                }

                using (response)
                {
                    string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    DateTime serverTime = response.Headers.Date.HasValue ? response.Headers.Date.Value.UtcDateTime : DateTime.UtcNow;
                    NoaErrorPrivate error;
                    if (response.IsSuccessStatusCode)
                    {
                        error = NoaErrorPrivate.NoError;
                    }
                    else if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        error = NoaErrorPrivate.InvalidClientConfiguration;
                    }
                    else
                    {
                        error = NoaErrorPrivate.ErrorInResponse;
                    }
                    Logger.Log(this, "Status: " + (int)response.StatusCode + " " + error);
                    return new HttpResponseCompleteEventArgs(body, error, response.StatusCode, serverTime);
                }
            }
        }

        private static bool IsNetworkAvailable()
        {
            var profile = NetworkInformation.GetInternetConnectionProfile();
            return profile != null && profile.GetNetworkConnectivityLevel() != NetworkConnectivityLevel.None;
        }
    }
}
