using GarvaTo.Features.Playables;
using Nokia.Music.Types;

namespace GarvaTo.Features.Extensions
{
    public static class PlayableExtensions
    {
        /// <summary>
        /// The mix of a radio playable; other playables (on demand, stored media, playlists) have none.
        /// </summary>
        public static Mix ToMix(this IPlayable playable)
        {
            var radioPlayable = playable as RadioPlayable;
            return radioPlayable != null ? radioPlayable.ToMix() : null;
        }
    }
}
