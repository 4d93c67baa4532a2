/*
 * Rating state for thumbs up and down: neutral, liked or disliked.
 */
namespace Nokia.Music.Features.Player
{
    public enum ThumbState
    {
        Neutral,
        Liked,
        Disliked
    }
}
