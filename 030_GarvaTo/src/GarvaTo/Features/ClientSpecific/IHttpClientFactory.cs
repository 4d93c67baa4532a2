/*
 * Hands out an HttpClient through one parameterless method.
 */
using System.Net.Http;

namespace GarvaTo.Features.ClientSpecific
{
    public interface IHttpClientFactory
    {
        HttpClient GetHttpClient();
    }
}
