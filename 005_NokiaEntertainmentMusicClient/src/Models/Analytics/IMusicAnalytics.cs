using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Download;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Analytics
{
    /// <summary>
    /// The app's usage analytics: actions, playback, radio and download events, kept in a queue
    /// that is written out in batches.
    /// </summary>
    internal interface IMusicAnalytics : IInitialisable
    {
        /// <summary>
        /// Whether the user lets usage data be collected (stored; on until the user turns it off).
        /// While off, nothing is recorded.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Records an action with an optional value; sendImmediately writes the queue out at once
        /// instead of with the next batch.
        /// </summary>
        void LogAction(AnalyticsEventType eventType, string value = null, bool sendImmediately = true);

        void LogPlayback(bool streamed, IPlaylistItem item, SoundQuality quality);

        void LogRadioUsage(AnalyticsEventType eventType, RadioStation radioStation);

        /// <summary>
        /// Records a mix started from a playlist provider, with where it was started from.
        /// </summary>
        void LogRadioUsage(AnalyticsEventType eventType, IPlaylistProvider playlistProvider, string source);

        void LogDownloadStart(IDownload download);

        void LogDownloadCompleted(IDownload download);

        void LogDownloadTotalOnCompletion(int total, int succeeded, int temporaryFailed, int permanentFailed);

        /// <summary>
        /// The app is being suspended: the session ends and the queue is written out.
        /// </summary>
        void Suspend();

        /// <summary>
        /// The app resumed: a new session starts.
        /// </summary>
        void Resume();
    }
}
