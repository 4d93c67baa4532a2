/*
 * Satisfies IHttpWebRequestFactory by returning whatever Kernel_HttpWebRequest.Get gives on each
 * Create call.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Utilities.Network;

    [CoverageExcludeAttribute]
    public sealed class HttpWebRequestFactory : IHttpWebRequestFactory
    {
        public IHttpWebRequest Create()
        {
            return Kernel_HttpWebRequest.Get();
        }
    }
}
