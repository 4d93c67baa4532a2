/*
 * Pushes playback info and registers for a track-end notification, which arrives through an event.
 */
using System;
using GarvaTo.Features.Playback;

namespace GarvaTo.Features
{
    public interface IControlCenter
    {
        event Action TrackEndNotification;
        void Update(PlaybackNotificationInfo info);
        void RegisterNotificationForTrackEnd();
    }
}
