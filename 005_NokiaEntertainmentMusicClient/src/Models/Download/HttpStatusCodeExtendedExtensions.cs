/*
 * Maps an HttpStatusCode to HttpStatusCodeExtended by member name: the value is turned into its
 * name, and that name is parsed.
 */
using System.Net;

namespace Nokia.Entertainment.Music.Client.Models.Download
{
    public static class HttpStatusCodeExtendedExtensions
    {
        public static HttpStatusCodeExtended ToHttpStatusCodeExtended(this HttpStatusCode httpStatusCode)
        {
            return httpStatusCode.ToString().Parse<HttpStatusCodeExtended>();
        }
    }
}
