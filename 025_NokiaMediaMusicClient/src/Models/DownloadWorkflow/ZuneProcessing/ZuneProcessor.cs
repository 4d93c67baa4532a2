/*
 * Adds finished downloads to the device media library and records the outcome as a download state.
 * ProcessNextCore checks that both the audio file and its artwork exist, then passes the track
 * metadata to AddMusicToZuneLibrary. When the track ends up in the library, it deletes the local
 * files. It reports every download processed, even one that was already Complete. Library
 * additions run one at a time under _padlock, and TryRemove cancels a download only if this
 * processor holds it.
 */
namespace Nokia.Media.MusicClient.Models.DownloadWorkflow.ZuneProcessing
{
    using Nokia.Media.MusicClient.Models.Library;
    using Nokia.Media.MusicClient.Models.Transfer;
    using Nokia.Utilities.Serialisation;

    /// <summary>
    /// A mechanism to add an item to the Zune libraries.
    /// </summary>
    public sealed class ZuneProcessor : ProcessorBase
    {
        /// <summary>
        /// Stands in for a missing name, artist, genre, album or album artist.
        /// </summary>
        private const string DefaultUnknownName = "Unknown";

        private readonly object _padlock = new object();

        [Inject]
        public IMediaLibrary MediaLibrary { private get; set; }

        [Inject]
        public ISerialiser Serialiser { private get; set; }

        /// <summary>
        /// Removes a download being processed by ZuneProcessor
        /// </summary>
        /// <param name="download">Download to remove</param>
        /// <returns>A boolean indicating whether or not the download was being processed by ZuneProcessor</returns>
        /// <remarks>This method can be called regardless of whether the download is processed by this class or not</remarks>
        public override bool TryRemove(IChangeDownload download)
        {
            if (this.IsProcessing(download))
            {
                // Cancelling is final: the download is reported processed as ZuneCanceled, and
                // true tells the caller this processor handled it.
                download.SetDownloadState(DownloadState.ZuneCanceled);
                this.DownloadProcessed(download);
                return true;
            }

            return false;
        }

        protected override bool ProcessNextCore(IChangeDownload download)
        {
            // requires shared library admission
            lock (_padlock)
            {
                // An already Complete download is not added again but is still reported processed
                // below.
                if (download.DownloadState != DownloadState.Complete)
                {
                    // A missing audio file or a missing artwork file fails the add without calling
                    // the library.
                    if (!this.Serialiser.Exists(download.CurrentFilenameDownload))
                    {
                        download.SetDownloadState(DownloadState.ZuneAddFailed);
                    }
                    else if (!this.Serialiser.Exists(download.FileNameArtwork))
                    {
                        download.SetDownloadState(DownloadState.ZuneAddFailed);
                    }
                    else
                    {
                        // Null text fields are replaced by DefaultUnknownName; for example, a
                        // track with no genre is added with the genre "Unknown".
                        var result = this.MediaLibrary.AddMusicToZuneLibrary(
                            download.CurrentFilenameDownload,
                            download.Sequence,
                            download.Name ?? DefaultUnknownName,
                            download.Duration * 1000, // Convert to milliseconds.
                            download.ArtistName ?? DefaultUnknownName,
                            download.GenreName ?? DefaultUnknownName,
                            download.TakenFrom ?? DefaultUnknownName,
                            download.AlbumArtistName ?? DefaultUnknownName,
                            download.StreetReleaseDate,
                            download.FileNameArtwork,
                            null,
                            null);
                        switch (result)
                        {
                            case AddMusicResult.Success:
                            // A track already in the library counts as success: its files are
                            // removed and the state becomes Complete, but only a fresh Success
                            // refreshes the library.
                            case AddMusicResult.ItemAlreadyInLibrary:
                                // Clean up wasted space, ignoring failures
                                this.Serialiser.TryDestroy(download.FileNameArtwork);
                                this.Serialiser.TryDestroy(download.CurrentFilenameDownload);

                                // Refresh Zune Media library after the download and processing has completed
                                if (result == AddMusicResult.Success)
                                {
                                    MediaLibrary.Refresh();
                                }

                                download.SetDownloadState(DownloadState.Complete);
                                break;
                            case AddMusicResult.SyncingInProgress:
                                // The library is busy syncing, so the download records
                                // ZuneIsSyncing instead of failing.
                                download.SetDownloadState(DownloadState.ZuneIsSyncing);
                                break;
                            default: // OutOfMemory etc
                                // Any other result, such as running out of memory, marks the add
                                // as failed and keeps the local files.
                                download.SetDownloadState(DownloadState.ZuneAddFailed);
                                break;
                        }
                    }
                }

                // Reached on every path, including the already Complete case, while the lock is
                // still held.
                this.DownloadProcessed(download);
            }

            return true;
        }

        protected override void SetInitialPendingState(IChangeDownload download)
        {
            // ZunePending marks a download that is queued for library addition.
            download.SetDownloadState(DownloadState.ZunePending);
        }
    }
}
