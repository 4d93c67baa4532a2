namespace Nokia.Utilities.UI.Resolution
{
    /// <summary>
    /// This enum defines supported screen resolution.
    /// </summary>
    public enum ScreenResolution
    {
        /// <summary>
        /// WVGA screen resolution i.e. 480x800.
        /// </summary>
        WVGA,

        /// <summary>
        /// WXGA screen resolution i.e. 768x1280.
        /// </summary>
        WXGA,

        /// <summary>
        /// 1080p screen resolution i.e. 1080x1920.
        /// </summary>
        HD,
    }
}
