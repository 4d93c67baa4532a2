using Nokia.Entertainment.Music.Client.Models.Protocol;
using Nokia.Music.Features.Protocol;
using UrlDecoder = Nokia.Entertainment.Music.Client.Models.Protocol.UrlDecoder;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    internal sealed class ProtocolHandlerProvider
    {
        private static IProtocolHandler _instance;

        public IProtocolHandler Create()
        {
            //Singleton - when resuming app _instance will have correct reference compared to the new one created always despite Ninject
            return _instance ?? (_instance = new ProtocolHandler(new UrlDecoder(), new ProtocolMappingCollection()));
        }
    }
}
