using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Types;
using System.Collections.Generic;

namespace Nokia.Music.Features.Account.Taste
{
    /// <summary>
    /// Tracks liked and disliked artists once initialised.
    /// </summary>
    public interface IFavouritiZer : Utilities.IInitialisable
    {
        OptimisedObservableCollection<Artist> LikedArtists { get; }

        /// <summary>
        /// Toggles the like, dislike state for the artist.
        /// </summary>
        /// <example>Artists can either be neutral, liked, or disliked.
        /// Confusingly dislikes are also known as bans.
        /// Neutral becomes liked, liked becomes neutral, disliked becomes neutral.</example>
        /// <param name="artist">The artist to toggle.</param>
        /// <returns>The new state that was set.</returns>
        ArtistLikeState ToggleArtistLike(Artist artist);

        /// <summary>
        /// Toggles the dislike state and returns the new state.
        /// </summary>
        ArtistLikeState ToggleArtistDislike(Artist artist);

        ArtistLikeState GetArtistLikeState(Artist artist);

        void SetArtistLikeState(Artist artist, ArtistLikeState artistLikeState);

        /// <summary>
        /// Sets one state for every artist in the list.
        /// </summary>
        void SetArtistLikeState(IList<Artist> artists, ArtistLikeState artistLikeState);

        void Clear();
    }
}
