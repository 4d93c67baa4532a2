/*
 * Updates or clears the tile and badge, and sets the lock-screen image either with or without a
 * permission check. It also has a Suspend call. The tile expiry is optional and defaults to null.
 */
using System;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Notification
{
    public interface INotificationManager
    {
        void UpdateTile(
           Uri wideImageSrc,
           Uri squareImageSrc,
           string station,
           string track,
           string artist,
           DateTimeOffset? expiration = null);

        void ClearTile();

        void ClearBadge();

        void SetLockScreenImageAsync(Uri url);

        void SetLockScreenImageWithoutPermissionCheckAsync(Uri uri, bool manuallySet);

        void Suspend();
    }
}
