/*
 * Implements IHttpWebRequestFactory by returning a newly constructed HttpWebRequest from every
 * Create call, with no state kept between calls.
 */
using Nokia.Utilities.Network;

namespace Nokia.Media.AudioAgent.Core
{
    public sealed class AudioAgentHttpWebRequestFactory : IHttpWebRequestFactory
    {
        public IHttpWebRequest Create()
        {
            var request = new HttpWebRequest();
            return request;
        }
    }
}
