/*
 * Supplies an HttpClient through a single factory method.
 */
using System.Net.Http;

namespace Nokia.Music.Features.ClientSpecific
{
    public interface IHttpClientFactory
    {
        HttpClient GetHttpClient();
    }
}
