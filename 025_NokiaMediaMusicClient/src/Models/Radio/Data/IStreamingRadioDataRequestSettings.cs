/*
 * Exposes how many tracks to request for streaming radio data.
 */
namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    public interface IStreamingRadioDataRequestSettings
    {
        int TrackRequestCount { get; }
    }
}
