using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Nokia.Music.Internal.Request;

namespace GarvaTo.Droid.BackgroundAudio
{
    /// <summary>
    /// Sends the music client's requests, but only while the device has a network: without one a
    /// request fails at once, as the platform's own HTTP stack would (the service's host can't be
    /// resolved), instead of waiting for a time-out.
    /// </summary>
    public class AndroidHttpClientRequestProxy : IHttpClientRequestProxy
    {
        public Task<HttpResponseMessage> SendRequestAsync(HttpClient client, HttpRequestMessage request, CancellationToken activeCancellationToken)
        {
            var connectivity = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
            var network = connectivity != null ? connectivity.ActiveNetworkInfo : null;
            if (network == null || !network.IsConnected)
            {
                throw new HttpRequestException(HttpRequestError.NameResolutionError, "No network connection for " + request.RequestUri);
            }

            return client.SendAsync(request, HttpCompletionOption.ResponseContentRead, activeCancellationToken);
        }
    }
}
