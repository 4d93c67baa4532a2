namespace GarvaTo.Features.Thumbs
{
    /// <summary>
    /// Neutral is 0, the default value and the state Reset is expected to return to.
    /// </summary>
    public enum ThumbState
    {
        Neutral,
        Liked,
        Disliked
    }
}
