/*
 * Marks this device active or not for playback, and starts or releases a session holder.
 */
namespace GarvaTo.Features
{
    public interface IPlaybackSessionManager
    {
        void SetAsActivePlaybackDevice();
        void NotActivePlaybackDevice();
        bool StartPlaybackSessionHolder();
        void ReleasePlaybackSessionHolder();
    }
}
