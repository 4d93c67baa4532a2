namespace Nokia.Entertainment.Music.Client.Models.Favourites {
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Nokia.Entertainment.Music.Client.Models.Radio.Create;
    using Nokia.Entertainment.Music.Client.Models.Settings;
    using Nokia.Music;
    using Nokia.Music.Types;

    /// <summary>
    /// Add favourites model for play me flow.
    /// This model utilises the favouriter to quickly add a list
    /// or artist to the list of local favourites.
    /// </summary>
    internal sealed class AddFavouritesForPlayMeModel : IAddFavouritesForPlayMeModel{
        [Inject]
        public IFavouriter Favouriter { private get; set; }

        [Inject]
        public IApplicationSettingsTablet ApplicationSettingsTablet { private get; set; }

        /// <summary>
        /// Main method for adding favourites, allows passing in of a list
        /// of artist to add to favourites.
        /// </summary>
        /// <param name="artists">A list of ICreateArtist type items.</param>
        /// <returns>An awaitable task.</returns>
        public async Task AddFavourites(List<ICreateArtist> artists) {
            // An empty list returns without touching the favouriter; a null list would throw on
            // Count.
            if (artists.Count <= 0) {
                return;
            }

            foreach (var artist in artists) {
                // Blank or whitespace-only names are skipped so no unnamed artist is added.
                if (string.IsNullOrWhiteSpace(artist.Name)) {
                    continue;
                }

                // Only the name is copied into the Artist; other fields of the chosen artist are
                // not passed on.
                var customArtistMusicItem = new Artist { Name = artist.Name };
                // Adds are awaited one by one, so they run in list order and an exception stops
                // the remaining artists.
                await this.Favouriter.AddAsync(customArtistMusicItem);
            }
        }

        /// <summary>
        /// Notify the model that add favourites has closed.
        /// </summary>
        /// <param name="skipped">If the the user skipped adding favourites.</param>
        public void DismissAddFavourites(bool skipped) {
            // Stores false when the screen was closed without skipping, overwriting any earlier
            // true.
            ApplicationSettingsTablet.HasClosedAddFavouritesScreenWithSkip = skipped;
        }
    }
}
