namespace GarvaTo.ViewModels
{
    /// <summary>
    /// FullArtist is value 0, so it is the default.
    /// </summary>
    public enum BackgroundImageType
    {
        FullArtist,
        ScaledUpPackshot,
        // Members the callers name that this enum lacked, added after the existing ones.
        Recommendation = 2,
        Resource = 3
    }
}
