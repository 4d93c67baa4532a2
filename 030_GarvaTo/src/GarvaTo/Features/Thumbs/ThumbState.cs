namespace GarvaTo.Features.Thumbs
{
    /// <summary>
    /// Neutral is 0, the default value and the state Reset is expected to return to.
    /// </summary>
    public enum ThumbState
    {
        Neutral,
        Liked,
        Disliked,
        // Members the callers name that this enum lacked, added after the existing ones.
        Dislike = Disliked,
        Down = Disliked,
        Like = Liked,
        None = Neutral,
        On = Liked,
        Up = Liked
    }
}
