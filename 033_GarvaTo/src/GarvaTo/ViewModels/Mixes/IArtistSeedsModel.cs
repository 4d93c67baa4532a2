/*
 * Contract for a model collecting artists for a mix: an observable artist list edited by add,
 * remove and clear, display and state values, and async play.
 */
using System.Threading.Tasks;

using GarvaTo.Features.Utilities.Collections;
using Nokia.Music.Types;

namespace GarvaTo.ViewModels.Mixes
{
    public interface IArtistSeedsModel
    {
        OptimisedObservableCollection<Artist> Artists { get; }

        Artist ArtistSeed1 { get; }

        Artist ArtistSeed2 { get; }

        Artist ArtistSeed3 { get; }

        string MixName { get; }

        string FeaturingArtists { get; }

        int DisplayImageCount { get; }

        bool HasArtists { get; }

        bool CanAddArtist { get; }

        bool IsPeeking { get; }

        void Add(Artist artist);

        /// <summary>
        /// Only Remove returns a boolean result.
        /// </summary>
        bool Remove(Artist artist);

        void Clear();

        Task Play();
    }
}
