/*
 * How the user has marked an artist: neutral, liked or disliked.
 */
namespace Nokia.Music.Features.Account.Taste
{
    public enum ArtistLikeState
    {
        Neutral,
        Like,
        Dislike,
    }
}
