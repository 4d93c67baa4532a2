/*
 * Keeps one artist suggestion source, created on the first Get with the music client binding, and
 * hands that same instance to every later caller.
 */
using Nokia.Entertainment.Music.Client.Models.Search;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    [CoverageExclude]
    internal static class Kernel_ArtistSearchSuggestions
    {
        private static IArtistSearchSuggestions _ArtistSearchSuggestions;

        internal static IArtistSearchSuggestions Get()
        {
            if (_ArtistSearchSuggestions != null)
            {
                return _ArtistSearchSuggestions;
            }

            // MusicClient is set inside the initializer, before the field is assigned, so later
            // Get calls only ever see an instance that already has its client.
            return _ArtistSearchSuggestions = new ArtistSearchSuggestions
            {
                MusicClient = Kernel_MusicClient.Get(),
            };
        }

        /// <summary>
        /// Clear only drops this cached reference: objects that already took the old instance keep
        /// it, and the next Get builds a new one.
        /// </summary>
        internal static void Clear()
        {
            _ArtistSearchSuggestions = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IArtistSearchSuggestions"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IArtistSearchSuggestions"/></param>
        internal static void Rebind(IArtistSearchSuggestions value)
        {
            _ArtistSearchSuggestions = value;
        }
    }
}
