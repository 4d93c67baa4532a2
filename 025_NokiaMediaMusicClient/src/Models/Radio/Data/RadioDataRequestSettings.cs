namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    /// <summary>
    /// Radio data request settings.
    /// </summary>
    public class RadioDataRequestSettings
    {
        /// <summary>
        /// Selects higher quality audio for requested tracks.
        /// </summary>
        public bool HighQualityAudio { get; set; }

        /// <summary>
        /// Gets or sets the number of tracks to request from the source when expanding a radio station.
        /// </summary>
        public int TrackRequestCount { get; set; }
    }
}
