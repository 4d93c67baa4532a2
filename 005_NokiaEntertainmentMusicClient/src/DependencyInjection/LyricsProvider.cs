/*
 * Builds a fresh LyricsModel on each call from the kernel's music client, play position and
 * dispatcher, the last wrapped as a feature dispatcher.
 */
using Nokia.Music.Features.Lyrics;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    internal sealed class LyricsProvider
    {
        public LyricsModel Create()
        {
            return new LyricsModel(Kernel_MusicClient.Get(), Nokia.Music.Features.Platform.DispatcherExtensions.AsFeatureDispatcher(Kernel_Dispatcher.Get()), Kernel_PlayPosition.Get(), null);
        }
    }
}
