/*
 * Creates one HttpClientProxy the first time it is asked for and hands it out as IHttpClient to
 * every caller until Clear or Rebind is called.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Networking;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_HttpClient
    {
        private static IHttpClient _HttpClient;

        internal static IHttpClient Get()
        {
            if (_HttpClient != null)
            {
                return _HttpClient;
            }

            // The proxy is built with no constructor arguments and no injected properties, so
            // creating it touches no other kernel.
            var newHttpClient = new HttpClientProxy();

            _HttpClient = newHttpClient;
            


            return _HttpClient;
        }
        
        internal static void Clear()
        {
            _HttpClient = null;
        }

        internal static void Rebind(IHttpClient value)
        {
            _HttpClient = value;
        }


    }
}
