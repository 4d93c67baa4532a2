namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    /// <summary>
    /// Request settings for offline radio.
    /// </summary>
    public class OfflineRadioDataRequestSettings : IOfflineRadioDataRequestSettings
    {
        /// <summary>
        /// Gets the number of tracks to request.
        /// </summary>
        public int TrackRequestCount
        {
            get
            {
                // Fixed count of 50 tracks per offline radio request.
                return 50;
            }
        }
    }
}
