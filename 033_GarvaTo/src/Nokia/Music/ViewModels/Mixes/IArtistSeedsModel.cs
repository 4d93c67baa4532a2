namespace Nokia.Music.ViewModels.Mixes
{
    using System.Threading.Tasks;
    using Nokia.Music.Features.Utilities.Collections;
    using Nokia.Music.Types;

    /// <summary>
    /// Model for the Create GarvaTo's seeds in Mixes.
    /// </summary>
    public interface IArtistSeedsModel
    {
        /// <summary>
        /// Gets a list of current used artists
        /// </summary>
        OptimisedObservableCollection<Artist> Artists { get; }

        /// <summary>
        /// Gets artist shared by the mix
        /// </summary>
        Artist ArtistSeed1 { get; }

        /// <summary>
        /// Gets artist shared by the mix
        /// </summary>
        Artist ArtistSeed2 { get; }

        /// <summary>
        /// Gets artist shared by the mix
        /// </summary>
        Artist ArtistSeed3 { get; }

        /// <summary>
        /// Gets the name of the mix (not the auto loaded name). Always returns a name.
        /// </summary>
        string MixName { get; }

        /// <summary>
        /// Gets the artists shared by the mix
        /// </summary>
        string FeaturingArtists { get; }
        
        /// <summary>
        /// Gets a value indicating whether there are artists or not
        /// </summary>
        bool HasArtists { get; }

        /// <summary>
        /// Gets a value indicating whether we can add artists or not
        /// </summary>
        bool CanAddArtist { get; }

        /// <summary>
        /// Gets a value indicating whether we are in the button peek state or not
        /// </summary>
        bool IsPeeking { get; }

        /// <summary>
        /// Adds an artist to the GarvaTo seed list
        /// </summary>
        /// <param name="artist">
        /// The artist to be added.
        /// </param>
        void Add(Artist artist);

        /// <summary>
        /// Removes an artist from the GarvaTo seed list
        /// </summary>
        /// <param name="artist">
        /// The artist to be removed.
        /// </param>
        /// <returns>A boolean if the artist has been removed.</returns>        
        bool Remove(Artist artist);

        /// <summary>
        /// Clears the GarvaTo seed list
        /// </summary>
        void Clear();
        
        /// <summary>
        /// Play the mix.
        /// </summary>
        /// <returns>An awaitable task.</returns>
        Task Play();
    }
}
