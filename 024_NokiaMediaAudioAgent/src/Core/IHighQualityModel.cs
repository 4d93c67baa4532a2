/*
 * Decides, for each radio playback mode, whether to use high-quality audio.
 */
namespace Nokia.Media.AudioAgent.Core
{
    public interface IHighQualityModel
    {
        bool ShouldUseHighQuality(RadioPlaybackMode playbackMode);
    }
}
