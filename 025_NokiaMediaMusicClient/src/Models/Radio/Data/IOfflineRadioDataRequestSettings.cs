/*
 * Exposes how many tracks to request for offline radio data.
 */
namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    public interface IOfflineRadioDataRequestSettings
    {
        int TrackRequestCount { get; }
    }
}
