/*
 * Tracks a like state for each artist (neutral, like or dislike) and keeps an observable list of
 * liked artists. Toggles return the resulting state, states can be set for one artist or a list,
 * and Clear resets everything.
 */
using System.Collections.Generic;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Collections;
using Nokia.Music.Types;

namespace GarvaTo.Features.Account.Taste
{
    public enum ArtistLikeState
    {
        Neutral,
        Like,
        Dislike
    }

    public interface IFavouritiZer : IInitialisable
    {
        NavigationPage SourcePage { get; set; }
        OptimisedObservableCollection<Artist> LikedArtists { get; }
        ArtistLikeState ToggleArtistLike(Artist artist);
        ArtistLikeState ToggleArtistDislike(Artist artist);
        ArtistLikeState GetArtistLikeState(Artist artist);
        void SetArtistLikeState(Artist artist, ArtistLikeState artistLikeState);
        void SetArtistLikeState(IList<Artist> artists, ArtistLikeState artistLikeState);
        void Clear();
    }
}
