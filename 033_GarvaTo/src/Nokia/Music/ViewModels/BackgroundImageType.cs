namespace Nokia.Music.ViewModels
{
    /// <summary>
    /// Backgroud image type represents the type of image
    /// </summary>
    public enum BackgroundImageType
    {
        /// <summary>
        /// 40% transparent image of the selected artist picture
        /// </summary>
        FullArtist,

        /// <summary>
        /// full size image of the most listed album from the artist
        /// </summary>
        ScaledUpPackshot
    }
}
