namespace Nokia.Media.Core.MediaHistory
{
    using Microsoft.Devices;

    /// <summary>
    /// Media History item extension methods
    /// </summary>
    internal static class MediaHistoryItemExtensions
    {
        /// <summary>
        /// DeviceMediaHistoryItem extension method to convert MediaHistoryItem.
        /// </summary>
        /// <param name="deviceMediaHistoryItem">Device media history item to be converted.</param>
        /// <returns>MediaHistoryItem.</returns>
        internal static MediaHistoryItem ToMediaHistoryItem(this Microsoft.Devices.MediaHistoryItem deviceMediaHistoryItem)
        {
            // Shares the device item's image stream and PlayerContext dictionary instead of
            // copying them.
            return new MediaHistoryItem { Title = deviceMediaHistoryItem.Title, Source = deviceMediaHistoryItem.Source, ImageStream = deviceMediaHistoryItem.ImageStream, PlayerContext = deviceMediaHistoryItem.PlayerContext };
        }
    }
}
