/*
 * Builds a client log sender and sets its music-client factory, account proxy and serialiser from
 * their Get methods.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.Models.Logging;

    [CoverageExcludeAttribute]
    public static class Kernel_ClientLogSender
    {
        private static IClientLogSender _ClientLogSender;
        public static IClientLogSender Get(int depth = 0)
        {
            // Get never reads the stored field, so each call returns a new sender; the field only
            // records the latest one, and Rebind does not change what Get returns.
            ClientLogSender clientLogSender = new ClientLogSender();
            _ClientLogSender = clientLogSender;
            clientLogSender.MusicClientFactory = Kernel_MusicClientFactory.Get(depth + 1);
            clientLogSender.NokiaAccountProxy = Kernel_NokiaAccountProxy.Get(depth + 1);
            clientLogSender.Serialiser = Kernel_Serialiser.Get(depth + 1);
            return _ClientLogSender;
        }

        public static void Clear()
        {
            _ClientLogSender = null;
        }

        public static void Rebind(IClientLogSender value)
        {
            _ClientLogSender = value;
        }
    }
}
