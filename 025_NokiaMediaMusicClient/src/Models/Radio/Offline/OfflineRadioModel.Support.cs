namespace Nokia.Media.MusicClient.Models.Radio.Offline
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using Nokia.Media.AudioAgent.Core;
    using Nokia.Media.AudioAgent.Core.Models.Radio;
    using Nokia.Media.MusicClient.Translations;
    using Nokia.Music.Types;
    using Nokia.Utilities.Logging;

    /// <summary>
    /// The helpers the offline mix pieces share: stored song lists, when the next stored songs expire, the prompt
    /// to download over a mobile connection, removing a station.
    /// </summary>
    public sealed partial class OfflineRadioModel
    {
        /// <summary>Days after its download when a stored song list has expired (see SongsAreAllExpired).</summary>
        private const int SongListLifetimeDays = 30;

        private const string LastDownloadPromptKey = "OfflineRadioLastDownloadPrompt";

        private DownloadConfirmation _startMusicTask;
        private StationProductSource _productUtil;

        /// <summary>Asks the user before a station is downloaded over a mobile connection.</summary>
        private DownloadConfirmation StartMusicTask
        {
            get { return _startMusicTask ?? (_startMusicTask = new DownloadConfirmation(this)); }
        }

        /// <summary>The products a stored station plays.</summary>
        private StationProductSource ProductUtil
        {
            get { return _productUtil ?? (_productUtil = new StationProductSource(this)); }
        }

        /// <summary>The station's stored song lists (each download of its tracks), oldest first.</summary>
        private Task<List<SongData>> RetrieveTracksAsync(Mix station)
        {
            return Task.Run(() =>
            {
                var songLists = this.RetrieveTracks(station);
                return songLists == null ? null : songLists.OrderBy(s => s.DateDownloaded).ToList();
            });
        }

        private StationData DeserialiseStationData(string stationPath)
        {
            // The newest song list is the one the station plays.
            return this.GetStationData(stationPath, false);
        }

        private DateTime GetLastPrompt()
        {
            return this.ApplicationSettings.Contains(LastDownloadPromptKey)
                ? this.ApplicationSettings.Get<DateTime>(LastDownloadPromptKey)
                : DateTime.MinValue;
        }

        private void SetLastPrompt()
        {
            this.ApplicationSettings.Set(LastDownloadPromptKey, DateTime.UtcNow);
            this.ApplicationSettings.Persist();
        }

        /// <summary>
        /// Days until the next stored song list of any offline station expires; -1 when nothing is stored.
        /// </summary>
        private double GetNextExpiredInDays()
        {
            var downloads = this.Serialiser.FilesInPath("OfflineStations", "*")
                .Select(this.DeserialiseStationData)
                .Where(s => s != null && s.SongData != null)
                .SelectMany(s => s.SongData.Select(d => d.DateDownloaded))
                .ToList();
            if (downloads.Count == 0)
            {
                return -1;
            }

            var nextExpiry = downloads.Min().AddDays(SongListLifetimeDays);
            return Math.Max(0, Math.Floor((nextExpiry - DateTime.UtcNow).TotalDays));
        }

        private void CallerNotLocalized(string message)
        {
            Logger.Info(this, message);
        }

        /// <summary>
        /// Removes the station's stored data and its entry (before it is downloaded again).
        /// </summary>
        private Task RemoveMixAsync(Mix station, bool keepCachedTracks)
        {
            return Task.Run(() =>
            {
                this.CancelPendingDownloads(station);
                this.DeleteRadioStation(station);
            });
        }

        /// <summary>
        /// The prompt to fetch a station's songs over the mobile connection; accepted, the songs are fetched.
        /// </summary>
        private sealed class DownloadConfirmation
        {
            private readonly OfflineRadioModel _model;

            public DownloadConfirmation(OfflineRadioModel model)
            {
                _model = model;
            }

            public Task ShowDownloadStationConfirmationAsync(Mix station, bool isNewStation, bool highQuality)
            {
                var answered = new TaskCompletionSource<bool>();
                _model.MessageBox.Show(
                    Resource.RadioDataChargeWarningHeader,
                    Resource.RadioDataChargeWarningBody,
                    MessageBoxButton.OKCancel,
                    async result =>
                    {
                        if (result == MessageBoxResult.OK)
                        {
                            await _model.PopulateTracksFromServiceAsync(station, UserEventInitiator.User, true).ConfigureAwait(false);
                        }

                        answered.TrySetResult(result == MessageBoxResult.OK);
                    });
                return answered.Task;
            }
        }

        /// <summary>
        /// The songs of a station's newest stored song list (what it plays offline).
        /// </summary>
        private sealed class StationProductSource
        {
            private readonly OfflineRadioModel _model;

            public StationProductSource(OfflineRadioModel model)
            {
                _model = model;
            }

            public async Task<StationProducts> GetStationProductsAsync(Mix station)
            {
                var songLists = await _model.RetrieveTracksAsync(station).ConfigureAwait(false);
                var newest = songLists == null ? null : songLists.LastOrDefault();
                return new StationProducts(newest != null && newest.Songs != null ? newest.Songs.ToList() : new List<Product>());
            }
        }

        private sealed class StationProducts
        {
            public StationProducts(IList<Product> products)
            {
                this.Products = products;
            }

            public IList<Product> Products { get; private set; }
        }
    }

    /// <summary>
    /// Offline station rules on the types the offline model works with.
    /// </summary>
    public static class OfflineStationRules
    {
        /// <summary>Bytes a high quality track takes (320 kbit/s, about four minutes).</summary>
        private const long HighQualityTrackBytes = 10L * 1024 * 1024;

        /// <summary>Tracks a fully downloaded station holds when it doesn't say.</summary>
        private const int FullStationTracks = 50;

        extension(Mix mix)
        {
            /// <summary>
            /// How long after its oldest stored song list a station's songs are fetched anew: when they near expiry
            /// (20 days, see SongsAreNearingExpiry).
            /// </summary>
            public TimeSpan TrackListRefreshThresholdTimeSpan
            {
                get { return TimeSpan.FromDays(20); }
            }
        }

        extension(Nokia.Media.MusicClient.Models.Account.IUserEntitlements entitlements)
        {
            /// <summary>The user may not have high quality audio (the entitlement is off).</summary>
            public bool IsHighQualityLimited
            {
                get { return entitlements.HighQualityAudio == null || !entitlements.HighQualityAudio.Current; }
            }
        }

        /// <summary>True when at least the given number of items match.</summary>
        public static bool AtLeast<T>(this IEnumerable<T> items, Func<T, bool> predicate, int count)
        {
            if (count <= 0)
            {
                return true;
            }

            int found = 0;
            foreach (var item in items ?? Enumerable.Empty<T>())
            {
                if (predicate(item) && ++found >= count)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// High quality downloads can't be had on this device now: the service's high quality check (premium
        /// concurrency) refuses them.
        /// </summary>
        public static Task<bool> IsDlrUnavailableOnDeviceAsync(this Nokia.Media.MusicClient.Models.Premium.IPremiumConcurrencyManager manager)
        {
            var result = new TaskCompletionSource<bool>();
            manager.CheckHqStatus(allowed => result.TrySetResult(!allowed));
            return result.Task;
        }

        /// <summary>
        /// The station is kept offline in high quality: it is an offline station and offline stations are fetched
        /// in high quality.
        /// </summary>
        public static bool IsOffline(this IHighQualityModel model, Mix mix)
        {
            return mix != null && mix.IsOffline && model.ShouldUseHighQuality(RadioPlaybackMode.Offline);
        }

        /// <summary>
        /// The app's storage has room for the whole station in high quality.
        /// </summary>
        public static Task<bool> IsThereSufficientSpaceForFullyDownloadedStationAsync(this IHighQualityModel model, Mix mix)
        {
            return Task.Run(() =>
            {
                int tracks = mix != null && mix.TrackCount > 0 ? mix.TrackCount : FullStationTracks;
                using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    return store.AvailableFreeSpace >= tracks * HighQualityTrackBytes;
                }
            });
        }
    }
}
