namespace GarvaTo.ViewModels
{
    /// <summary>
    /// FullArtist is value 0, so it is the default.
    /// </summary>
    public enum BackgroundImageType
    {
        FullArtist,
        ScaledUpPackshot,
    }
}
