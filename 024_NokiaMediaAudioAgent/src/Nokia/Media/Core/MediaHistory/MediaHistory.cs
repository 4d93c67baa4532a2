namespace Nokia.Media.Core.MediaHistory
{
    using Nokia.Media.AudioAgent.Core.Extensions;
    using Nokia.Media.MusicClient.Translations;

    /// <summary>
    /// Media history.
    /// </summary>
    [CoverageExclude]
    public sealed class MediaHistory : IMediaHistory
    {
        /// <summary>
        /// Gets or sets the NowPlaying item
        /// </summary>
        public MediaHistoryItem NowPlaying
        {
            get
            {
                // The platform item is converted on every read, so each read returns a new
                // wrapper.
                return Microsoft.Devices.MediaHistory.Instance.NowPlaying.ToMediaHistoryItem();
            }

            set
            {
                // Conversion can drop the image when it is too large; see
                // ToDeviceMediaHistoryItem.
                Microsoft.Devices.MediaHistory.Instance.NowPlaying = value.ToDeviceMediaHistoryItem();
            }
        }

        /// <summary>
        /// Writes an acquired item to the MediaHistory.
        /// The media history system holds no more than 63 history items.
        /// </summary>
        /// <param name="item">New item to be written.</param>
        public void WriteAcquiredItem(MediaHistoryItem item)
        {
            Microsoft.Devices.MediaHistory.Instance.WriteAcquiredItem(item.ToDeviceMediaHistoryItem());
        }

        /// <summary>
        /// Writes a recent play to the MediaHistory.
        /// The media history system holds no more than 63 history items.
        /// </summary>
        /// <param name="item">
        /// New item to be written.
        /// </param>
        public void WriteRecentPlay(MediaHistoryItem item)
        {
            Microsoft.Devices.MediaHistory.Instance.WriteRecentPlay(item.ToDeviceMediaHistoryItem());
        }
    }
}
