/*
 * Creates one PlayPositionProvider the first time it is asked for and returns it as IPlayPosition.
 * No dependencies are injected, so Get never calls another kernel.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Lyrics;
using Nokia.Music.Features.Lyrics;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_PlayPosition
    {
        private static IPlayPosition _PlayPosition;

        internal static IPlayPosition Get()
        {
            if (_PlayPosition != null)
            {
                return _PlayPosition;
            }

            var newPlayPosition = new PlayPositionProvider();

            _PlayPosition = newPlayPosition;
            


            return _PlayPosition;
        }
        
        internal static void Clear()
        {
            _PlayPosition = null;
        }

        /// <summary>
        /// A value bound here is returned by every later Get until Clear is called. After Clear,
        /// the next Get constructs a new provider.
        /// </summary>
        internal static void Rebind(IPlayPosition value)
        {
            _PlayPosition = value;
        }


    }
}
