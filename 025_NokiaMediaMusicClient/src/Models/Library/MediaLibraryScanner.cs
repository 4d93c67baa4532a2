using System;
using System.Threading.Tasks;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Music.Features.Account;
using Nokia.Music.Private.Types;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Phone.Application;

namespace Nokia.Media.MusicClient.Models.Library
{
    /// <summary>
    /// At start-up: reloads the phone's collection, and when the signed-in user allows data capture, sends the
    /// collection's songs to the music service (the user's taste) if the collection changed since the last time.
    /// </summary>
    public class MediaLibraryScanner : IMediaLibraryScanner
    {
        /// <summary>Song count of the collection when it was last sent, per user.</summary>
        private const string LastScanKey = "MediaLibraryScannerLastScan";

        public IApplicationSettings ApplicationSettings { get; set; }

        public Nokia.Music.Features.Platform.IDispatcher Dispatcher { get; set; }

        public IFeatureInjection FeatureInjection { get; set; }

        public IMediaLibrary MediaLibrary { get; set; }

        public IPrivacySettings PrivacySettings { get; set; }

        public ISignInManager SignInManager { get; set; }

        /// <returns>True when the collection was sent.</returns>
        public async Task<bool> Initialise()
        {
            this.MediaLibrary.Refresh();
            int songCount = this.MediaLibrary.SongCount;

            var user = this.SignInManager.CurrentUser;
            if (user == null || user.AccountState != AccountState.FullAccount || string.IsNullOrEmpty(user.Id))
            {
                return false;
            }

            if (!this.PrivacySettings.SecondaryDataCaptureEnabled)
            {
                return false;
            }

            string lastScan = user.Id + ":" + songCount;
            if (this.ApplicationSettings.Contains(LastScanKey) && this.ApplicationSettings.Get<string>(LastScanKey) == lastScan)
            {
                return false;
            }

            try
            {
                var scanner = this.FeatureInjection.CreateMusicScanner();
                scanner.UserId = user.Id;
                scanner.ClientType = ClientType.WindowsPhone8;
                await scanner.ScanMediaAsync().ConfigureAwait(false);
                this.ApplicationSettings.Set(LastScanKey, lastScan);
                this.ApplicationSettings.Persist();
                return true;
            }
            catch (Exception e)
            {
                Logger.Warning(this, "Collection scan failed: {0}", e.Message);
                return false;
            }
        }
    }
}
