using Nokia.Music.Internal;
using Nokia.Music.Internal.Request;

namespace Nokia.Music.Droid.Backgroundaudio
{
    /// <summary>
    /// The music client's request handler on Android: the shared handler, with the app's user
    /// agent and the Android request proxy.
    /// </summary>
    public class AndroidApiRequestHandler : ApiRequestHandler
    {
        public AndroidApiRequestHandler(IApiUriBuilder uriBuilder, string userAgent, IHttpClientRequestProxy requestProxy)
            : base(uriBuilder, userAgent, requestProxy)
        {
        }
    }
}
