/*
 * Initialises, updates and clears playback notifications. Update shows the notification by
 * default.
 */
using GarvaTo.Features.Playlists.Types;

namespace GarvaTo.Features.Playback
{
    public interface IPlaybackNotifications
    {
        void Initialize();
        void Update(PlaybackNotificationInfo info, bool show = true);
        void Clear();
    }
}
