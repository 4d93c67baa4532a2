/*
 * Creates a new UpdateEngine on each call, giving it the kernel's music client and its dispatcher
 * wrapped as a feature dispatcher.
 */
using Nokia.Music.Features.SoftwareUpdate;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    internal sealed class UpdateEngineProvider
    {
        public UpdateEngine Create()
        {
            return new UpdateEngine(Nokia.Music.Features.Platform.DispatcherExtensions.AsFeatureDispatcher(Kernel_Dispatcher.Get()), Kernel_MusicClient.Get());
        }
    }
}
