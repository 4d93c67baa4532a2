/*
 * Turns a System.Net response into this library's wrapper, choosing the HTTP-specific wrapper when
 * the runtime type allows it.
 */
namespace Nokia.Utilities.Network
{
    /// <summary>
    /// Creates wrapped web responses
    /// </summary>
    public static class WebResponseFactory
    {
        public static IWebResponse Create(System.Net.WebResponse webResponse)
        {
            // A null response yields null rather than an empty wrapper.
            if (webResponse == null)
            {
                return null;
            }

            if (webResponse is System.Net.HttpWebResponse)
            {
                return new HttpWebResponse((System.Net.HttpWebResponse)webResponse);
            }

            return new WebResponse(webResponse);
        }
    }
}
