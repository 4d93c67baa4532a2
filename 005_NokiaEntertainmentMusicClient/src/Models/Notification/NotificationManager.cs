/*
 * Pushes now-playing details to the app's live tile, clears the tile and badge, and sets the lock
 * screen image. UpdateTile builds a wide peek-image tile with square content attached, so a single
 * notification fills both tile sizes, and it can carry an expiration time. Lock screen requests
 * pass either through a settings check or straight to the unchecked method. That method swaps a
 * malformed URI for the image captured at construction and hands the work to a background
 * dispatch, which loads the image according to the URI scheme. A success or failure dialog is then
 * queued on the UI thread for manual requests, or whenever no URI is left.
 */
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Errors;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music.Features.Platform;
using NotificationsExtensions.BadgeContent;
using NotificationsExtensions.TileContent;
using System;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.System.UserProfile;
using Windows.UI.Notifications;

namespace Nokia.Entertainment.Music.Client.Models.Notification
{
    internal sealed class NotificationManager : INotificationManager
    {
        /// <summary>
        /// Static, so every instance shares it and each new construction overwrites it; it is the
        /// fallback when a caller passes a malformed URI.
        /// </summary>
        private static Uri _originalLockScreenUri;

        public NotificationManager()
        {
            // Reading the original lock screen image can throw; the exception is only logged, so
            // construction still succeeds and the fallback keeps its previous value.
            try
            {
                _originalLockScreenUri = LockScreen.OriginalImageFile;
            }
            catch (Exception ex)
            {
                Logger.Info(this, "User had no lock screen image {0}", ex.Message);
            }
        }

        [Inject]
        public IExceptionLogger ExceptionLog { private get; set; }
        [Inject]
        public IDispatcher Dispatch { private get; set; }
        [Inject]
        public IApplicationSettingsTablet ApplicationSettingsTablet { private get; set; }
        [Inject]
        public IMessageDialog MessageDialog { private get; set; }

        /// <summary>
        /// The wide tile shows track as heading, then artist and station, with the last two body
        /// lines blanked; the square part shows track and artist only.
        /// </summary>
        public void UpdateTile(Uri wideImageSrc, Uri squareImageSrc, String station, String track, String artist, DateTimeOffset? expiration)
        {
            var wideTile = TileContentFactory.CreateTileWidePeekImage02();
            var squareTileContent = TileContentFactory.CreateTileSquarePeekImageAndText02();

            // Attaching the square content here is what makes the single notification created from
            // wideTile also cover the square tile.
            wideTile.SquareContent = squareTileContent;

            wideTile.Image.Src = SafeUrl(wideImageSrc);
            wideTile.TextHeading.Text = track;
            wideTile.TextBody1.Text = artist;
            wideTile.TextBody2.Text = station;
            wideTile.TextBody3.Text = string.Empty;
            wideTile.TextBody4.Text = string.Empty;

            squareTileContent.Image.Src = SafeUrl(squareImageSrc);
            squareTileContent.TextHeading.Text = track;
            squareTileContent.TextBodyWrap.Text = artist;

            TileNotification notification = wideTile.CreateNotification();
            notification.ExpirationTime = expiration;

            TileUpdateManager.CreateTileUpdaterForApplication().Update(notification);
        }

        /// <summary>
        /// Returns the original text only for a non-null, well-formed URI; anything else becomes an
        /// empty string, so a bad image source never reaches the tile XML.
        /// </summary>
        String SafeUrl(Uri uri)
        {
            if (uri != null && uri.IsWellFormedOriginalString())
            {
                return uri.OriginalString;
            }
            return string.Empty;
        }

        public void ClearTile()
        {
            TileUpdateManager.CreateTileUpdaterForApplication().Clear();
        }

        public void ClearBadge()
        {
            BadgeUpdateManager.CreateBadgeUpdaterForApplication().Clear();
        }

        public void SetLockScreenImageAsync(Uri uri)
        {
            // Without the lock screen setting enabled the call does nothing, and because
            // manuallySet stays false no result dialog follows.
            if (this.ApplicationSettingsTablet.SetLockScreenEnabled == true)
            {
                this.SetLockScreenImageWithoutPermissionCheckAsync(uri);
            }
        }

        public void SetLockScreenImageWithoutPermissionCheckAsync(Uri uri, bool manuallySet=false)
        {
            // A null URI returns here with no dispatch and no dialog, unlike a malformed one.
            if (uri == null)
            {
                return;
            }

            // The captured original may itself be null, in which case the background step shows
            // the failure dialog.
            if (!uri.IsWellFormedOriginalString())
            {
                Logger.Debug(this, "Invalid url ({0}) supplied to SetLockScreenImageAsync. Reverting to orginal ({1}).", uri, _originalLockScreenUri);
                uri = _originalLockScreenUri;
            }

            // Here is the actual work of setting the image done
            this.Dispatch.ToBackground(async () => await SetLockScreenImageAsyncCore(uri, manuallySet));
        }

        public void Suspend()
        {
            this.ClearTile();
            this.ClearBadge();
        }

        /// <summary>
        /// The result flag starts true and is cleared by each failing branch; scheme checks ignore
        /// case, so "HTTPS" and "https" take the same path.
        /// </summary>
        async Task SetLockScreenImageAsyncCore(Uri uri, bool manuallySet)
        {
            bool lockScreenSetSuccessfully = true;

            if (null == uri)
            {
                // This dialog is shown even when manuallySet is false.
                this.Dispatch.ToUi(() => this.DisplayLockScreenResult(false));
            }
            else if (   uri.Scheme.Equals("ms-appx", StringComparison.OrdinalIgnoreCase)
                     || uri.Scheme.Equals("ms-appdata", StringComparison.OrdinalIgnoreCase))
            {
                // Package (ms-appx) and app-data (ms-appdata) URIs resolve to a StorageFile; only
                // the set call is inside the try, and only UnauthorizedAccessException is caught.
                StorageFile storageFile = await StorageFile.GetFileFromApplicationUriAsync(uri);
                try
                {
                    await LockScreen.SetImageFileAsync(storageFile);
                }
                catch (UnauthorizedAccessException e)
                {
                    Logger.Debug(this, e.ToString());
                    lockScreenSetSuccessfully = false;
                }
            }
            else if (uri.Scheme.Equals("file", StringComparison.OrdinalIgnoreCase))
            {
                Logger.Debug(this, "We don't support lock screen images for the 'File' schema.");
                lockScreenSetSuccessfully = false;
            }
            else if (uri.Scheme.Equals("http", StringComparison.OrdinalIgnoreCase) ||
                     uri.Scheme.Equals("https", StringComparison.OrdinalIgnoreCase))
            {
                // Web images are opened as a read stream and passed to the lock screen directly
                // instead of being saved to a file first.
                var randomAccessFile = RandomAccessStreamReference.CreateFromUri(uri);

                IRandomAccessStreamWithContentType stream = await randomAccessFile.OpenReadAsync();

                try
                {
                    await LockScreen.SetImageStreamAsync(stream);
                }
                catch (UnauthorizedAccessException e)
                {
                    lockScreenSetSuccessfully = false;
                    Logger.Debug(this, e.ToString());
                }
            }
            else
            {
                Logger.Debug(this, "Unknown URI Scheme: '{0}'", uri.Scheme);
                lockScreenSetSuccessfully = false;
            }

            // Only user-initiated requests report the outcome, so automatic updates from
            // now-playing changes stay silent.
            if (manuallySet == true)
            {
                this.Dispatch.ToUi(()=>this.DisplayLockScreenResult(lockScreenSetSuccessfully));
            }
        }

        async Task DisplayLockScreenResult(bool succeeded)
        {
            // Picks the translated success or failure text and shows it with an empty title.
            string message = succeeded ? Translation.ArtistPageImageGallerySetAsSuccessMessage : Translation.ArtistPageImageGallerySetAsFailMessage;

            await this.MessageDialog.ShowAsync(message, string.Empty);
        }
    }
}
