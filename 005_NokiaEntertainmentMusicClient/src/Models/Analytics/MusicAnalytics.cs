using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Download;
using Nokia.Entertainment.Music.Client.Models.Errors;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Music.Features.Account.Entitlements;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;
using Windows.Storage;

namespace Nokia.Entertainment.Music.Client.Models.Analytics
{
    /// <summary>
    /// Queues analytics events with their context (session, app version, territory, language,
    /// the page shown, whether the user has the premium entitlement) and writes them in batches,
    /// one JSON object a line, to analytics/events.log in the app's local folder: when an event
    /// asks to be sent at once, when the queue reaches its batch size, and on suspend.
    /// </summary>
    internal sealed class MusicAnalytics : InitialisableLockBase, IMusicAnalytics
    {
        internal const string FolderName = "analytics";
        internal const string FileName = "events.log";
        private const int BatchSize = 20;

        private readonly object _queueLock = new object();
        private readonly List<string> _queue = new List<string>();
        private readonly SemaphoreSlim _writeLock = new SemaphoreSlim(1);
        private string _sessionId = Guid.NewGuid().ToString("N");
        private string _filePath;

        public MusicAnalytics(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        [Inject]
        public IVersionModel VersionModel { private get; set; }

        [Inject]
        public Nokia.Music.Features.Navigation.INavigation Navigation { private get; set; }

        [Inject]
        public IExceptionLogger Exception { private get; set; }

        [Inject]
        public ICulture Culture { private get; set; }

        [Inject]
        public IUserEntitlements UserEntitlements { private get; set; }

        internal const string EnabledSettingKey = "MusicAnalyticsEnabled";

        public bool Enabled
        {
            get
            {
                object value;
                return !ApplicationData.Current.LocalSettings.Values.TryGetValue(EnabledSettingKey, out value) || !(value is bool) || (bool)value;
            }

            set
            {
                ApplicationData.Current.LocalSettings.Values[EnabledSettingKey] = value;
            }
        }

        protected override Task<bool> InitialiseCore()
        {
            var folder = Path.Combine(ApplicationData.Current.LocalFolder.Path, FolderName);
            Directory.CreateDirectory(folder);
            _filePath = Path.Combine(folder, FileName);
            Enqueue(AnalyticsEventType.AppSession, "start", null);
            return Task.FromResult(true);
        }

        public void LogAction(AnalyticsEventType eventType, string value = null, bool sendImmediately = true)
        {
            Enqueue(eventType, value, null);
            if (sendImmediately)
            {
                FlushInBackground();
            }
        }

        public void LogPlayback(bool streamed, IPlaylistItem item, SoundQuality quality)
        {
            if (item == null)
            {
                return;
            }

            Enqueue(AnalyticsEventType.MixPlayed, item.StoreId, new Dictionary<string, object>
            {
                { "streamed", streamed },
                { "track", item.Name },
                { "artist", item.ArtistName },
                { "quality", quality.ToString() }
            });
        }

        public void LogRadioUsage(AnalyticsEventType eventType, RadioStation radioStation)
        {
            if (radioStation == null)
            {
                return;
            }

            Enqueue(eventType, radioStation.TypeData, new Dictionary<string, object>
            {
                { "station", radioStation.Name },
                { "kind", radioStation.StationType.ToString() },
                { "tracks", radioStation.TrackCount }
            });
            FlushInBackground();
        }

        public void LogDownloadStart(IDownload download)
        {
            if (download != null)
            {
                Enqueue(AnalyticsEventType.DownloadStarted, download.Id, null);
            }
        }

        public void LogDownloadCompleted(IDownload download)
        {
            if (download != null)
            {
                Enqueue(AnalyticsEventType.DownloadCompleted, download.Id, new Dictionary<string, object> { { "status", download.DownloadStatus.ToString() } });
            }
        }

        public void LogRadioUsage(AnalyticsEventType eventType, IPlaylistProvider playlistProvider, string source)
        {
            if (playlistProvider == null)
            {
                return;
            }

            // RadioPlayer logs before the playlist is set, and a radio provider's Seeds read its
            // station, which a mix provider only has after initialising: no seed then.
            Seed seed = null;
            try
            {
                seed = playlistProvider.Seeds != null ? playlistProvider.Seeds.FirstOrDefault() : null;
            }
            catch (NullReferenceException)
            {
            }

            Enqueue(eventType, seed != null ? seed.ToString() : null, new Dictionary<string, object>
            {
                { "source", source },
                { "streaming", playlistProvider.IsStreamingPlaylist }
            });
        }

        public void LogDownloadTotalOnCompletion(int total, int succeeded, int temporaryFailed, int permanentFailed)
        {
            Enqueue(AnalyticsEventType.DownloadsTotal, total.ToString(), new Dictionary<string, object>
            {
                { "succeeded", succeeded },
                { "temporaryFailed", temporaryFailed },
                { "permanentFailed", permanentFailed }
            });
            FlushInBackground();
        }

        public void Suspend()
        {
            Enqueue(AnalyticsEventType.AppSession, "suspend", null);
            FlushAsync().Wait(TimeSpan.FromSeconds(2));
        }

        public void Resume()
        {
            _sessionId = Guid.NewGuid().ToString("N");
            Enqueue(AnalyticsEventType.AppSession, "resume", null);
        }

        /// <summary>
        /// Writes the queued lines out; lines that fail to write stay queued for the next flush.
        /// </summary>
        internal async Task FlushAsync()
        {
            if (_filePath == null)
            {
                return;
            }

            await _writeLock.WaitAsync().ConfigureAwait(false);
            List<string> lines;
            lock (_queueLock)
            {
                lines = new List<string>(_queue);
                _queue.Clear();
            }

            try
            {
                if (lines.Count > 0)
                {
                    File.AppendAllLines(_filePath, lines);
                }
            }
            catch (Exception e)
            {
                lock (_queueLock)
                {
                    _queue.InsertRange(0, lines);
                }

                Logger.Warning(this, "Analytics not written: {0}", e.Message);
            }
            finally
            {
                _writeLock.Release();
            }
        }

        private void Enqueue(AnalyticsEventType eventType, string value, IDictionary<string, object> details)
        {
            if (!Enabled)
            {
                return;
            }

            var entry = new Dictionary<string, object>
            {
                { "time", DateTime.UtcNow.ToString("o") },
                { "session", _sessionId },
                { "event", eventType.ToString() },
                { "value", value }
            };

            try
            {
                entry["version"] = VersionModel != null ? VersionModel.PackageVersion.ToString() : null;
                entry["territory"] = Culture != null ? Culture.Territory : null;
                entry["language"] = Culture != null ? Culture.Language : null;
                entry["page"] = Navigation != null ? Navigation.CurrentNavigationContext : null;
                entry["premium"] = UserEntitlements != null && UserEntitlements.IsUpgraded;
            }
            catch (Exception e)
            {
                // Context is best effort: an event is never lost because a part of its context
                // could not be read.
                Logger.Debug(this, "Analytics context incomplete: {0}", e.Message);
            }

            if (details != null)
            {
                foreach (var pair in details)
                {
                    entry[pair.Key] = pair.Value;
                }
            }

            bool full;
            lock (_queueLock)
            {
                _queue.Add(JsonConvert.SerializeObject(entry));
                full = _queue.Count >= BatchSize;
            }

            if (full)
            {
                FlushInBackground();
            }
        }

        private void FlushInBackground()
        {
            Task.Run(FlushAsync);
        }
    }
}
