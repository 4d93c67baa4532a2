namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    /// <summary>
    /// Streaming radio request settings.
    /// </summary>
    public class StreamingRadioDataRequestSettings : IStreamingRadioDataRequestSettings
    {
        /// <summary>
        /// Gets the request amount of tracks.
        /// </summary>
        public int TrackRequestCount
        {
            get
            {
                // Every streaming request asks for a fixed 50 tracks.
                return 50;
            }
        }
    }
}
