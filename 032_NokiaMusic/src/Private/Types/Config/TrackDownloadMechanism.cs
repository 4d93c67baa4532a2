namespace Nokia.Music.Private.Types.Config
{
    public enum TrackDownloadMechanism
    {
        /// <summary>
        /// None is 0, so an unset value means no download mechanism.
        /// </summary>
        None = 0,
        Api = 1
    }
}
