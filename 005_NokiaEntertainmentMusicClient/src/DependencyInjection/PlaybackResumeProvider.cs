/*
 * Creates a new PlaybackResume on each call from the kernel's player, serialiser and playlist
 * provider factory.
 */
using Nokia.Music.Features.Player;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    internal sealed class PlaybackResumeProvider
    {
        public PlaybackResume Create()
        {
            return new PlaybackResume(Kernel_Player.Get(), Kernel_Serialiser.Get(), Kernel_PlaylistProviderFactory.Get());
        }
    }
}
