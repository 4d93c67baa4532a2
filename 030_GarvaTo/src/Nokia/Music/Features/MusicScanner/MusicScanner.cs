namespace Nokia.Music.Features.MusicScanner
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Nokia.Music.Private.Types.UserCollection;
    using Nokia.Music.Types;

    /// <summary>
    /// This is the main class which needs to be called by applicaitons
    /// to scan the device for the media files.
    /// </summary>
    public sealed class MusicScanner : IMusicScanner
    {
        #region Constants

        private const int DefaultBatchSize = 100;
        private const int MinimumBatchSize = 1;
        /// <summary>
        /// Upper bound in milliseconds that is applied to the delay suggested by the server.
        /// </summary>
        private const int MaximumSubmissionDelay = 50000;
        private const int DefaultSubmissionDelay = 200;

        #endregion Constants

        #region Privates

        private readonly IMusicClient _apiClient;
        private readonly IMusicLibraryIterator _musiclibraryIterator;
        private bool _cancelled;
        private int _batchSize;
        private int _submissionDelay;

        #endregion Privates

        /// <summary>
        /// Provides information on each song as it is scanned
        /// </summary>
        public event EventHandler<MusicScannerSongScannedEventArg> SongScanned;

        /// <summary>
        /// Provides information on when the music scanner has started, finished or been cancelled.
        /// </summary>
        public event EventHandler<MusicScannerUpdatedEventArg> MusicScannerUpdated;

        private IEnumerable<List<Product>> ScannedData { get; set; }

        private int BatchIndex { get; set; }

        /// <summary>
        /// Gets the maximum number of songs per batch to submit.
        /// </summary>
        private int MaximumBatchSize
        {
            get
            {
                return _batchSize;
            }

            set
            {
                // Values below 1 are clamped to 1; otherwise a zero size would add an empty batch
                // before every song.
                if (value < MinimumBatchSize)
                {
                    value = MinimumBatchSize;
                }

                _batchSize = value;
            }
        }

        /// <summary>
        /// Gets the delay in milliseconds to allow between sending batches of songs.
        /// </summary>
        private int SubmissionDelay
        {
            get
            {
                return _submissionDelay;
            }

            set
            {
                // Only the upper bound is clamped; a negative value is stored as given.
                if (value > MaximumSubmissionDelay)
                {
                    value = MaximumSubmissionDelay;
                }

                _submissionDelay = value;
            }
        }

        public string UserId { get; set; }
        
        /// <summary>
        /// Gets or sets the client type.
        /// </summary>
        public Nokia.Music.Private.Types.ClientType ClientType { get; set; }

        /// <summary>
        /// Creates new instance of music scanner.
        /// </summary>
        public MusicScanner(IMusicClient apiClient, IMusicLibraryIterator musiclibraryIterator)
        {
            ValidateParameters(apiClient, musiclibraryIterator);

            _apiClient = apiClient;
            this._musiclibraryIterator = musiclibraryIterator;
            MaximumBatchSize = DefaultBatchSize;
            SubmissionDelay = DefaultSubmissionDelay;
        }

        /// <summary>
        /// Called to start the scanning of the media on device.
        /// </summary>
        public async Task ScanMediaAsync()
        {
            this._cancelled = false;
            this.BatchIndex = 0;

            // This task guarantees that we have the maxBatchSize and submissionDelay before
            // we start doing the scan and the submission.
            BatchUploadInfo batchUploadInfo = await this.GetScanBatchInfo();

            this.MaximumBatchSize = batchUploadInfo != null ? batchUploadInfo.MaxBatchSize : DefaultBatchSize;
            this.SubmissionDelay = batchUploadInfo != null ? batchUploadInfo.SubmissionDelay : DefaultSubmissionDelay;
            this.ScannedData = ScanLocalMedia();

            if (this._cancelled == false)
            {
                // ScanLocalMedia returns a List, so the cast succeeds and no second scan runs.
                IList<List<Product>> nonEmptyBatches = this.ScannedData as IList<List<Product>> ??
                                                       this.ScannedData.ToList();

                // The first batch is sent with finalBatch set to true only when it is the only batch,
                // including a single empty batch.
                await SendUsersCollectionAsync(nonEmptyBatches.FirstOrDefault(), nonEmptyBatches.Count <= 1);
            }
        }

        /// <summary>
        /// Cancels ongoing scan.
        /// </summary>
        public void CancelScan()
        {
            this._cancelled = true;
            // The iterator is reset so the scan loop stops and any later scan starts from the
            // beginning.
            this._musiclibraryIterator.Reset();
        }

        /// <summary>
        /// Get music scanning information as per which the songs would be batched
        /// to be sent. This method also helps in setting up the number of songs that
        /// can be batched and the time delay that should happen for submitting each
        /// batch.
        /// </summary>
        private async Task<BatchUploadInfo> GetScanBatchInfo()
        {
            var batchInfoResponse = await this._apiClient.BrowseUserCollectionAsync();

            return batchInfoResponse.Result;
        }

        /// <summary>
        /// Does basic parameters validation
        /// </summary>
        private void ValidateParameters(
            IMusicClient apiClient,
            IMusicLibraryIterator musiclibraryIterator)
        {
            if (musiclibraryIterator == null)
            {
                throw new ArgumentNullException("musiclibraryIterator");
            }

            if (apiClient == null)
            {
                throw new ArgumentNullException("apiClient");
            }
        }

        /// <summary>
        /// Does the actual iteration of music library, parsing of metadata
        /// and populating the batches which needs to be sent to the back end.
        /// </summary>
        private IEnumerable<List<Product>> ScanLocalMedia()
        {
            var count = 0;
            this.RaiseMusicScannerUpdated(new MusicScannerUpdatedEventArg(MusicScanProgessState.Scanning, 0, 0));
            // Starts with one empty batch, so an empty library still produces one batch.
            var batches = new List<List<Product>> { new List<Product>() };

            while (this._musiclibraryIterator.HasNext && !this._cancelled)
            {
                Product song = this._musiclibraryIterator.GetNextSong();

                if (IsMetadataValid(song))
                {
                    // A new batch is opened only when the current one is full. For example, 250
                    // valid songs at size 100 give batches of 100, 100 and 50.
                    if (batches.Last().Count >= MaximumBatchSize)
                    {
                        batches.Add(new List<Product>());
                    }

                    batches.Last().Add(song);

                    count++;
                }

                // Raised for every song, valid or not. The count only goes up for valid ones.
                if (this.SongScanned != null)
                {
                    this.SongScanned(this, new MusicScannerSongScannedEventArg(count));
                }
            }

            if (this._cancelled)
            {
                // A cancelled scan returns no batches, so nothing is uploaded.
                batches.Clear();
            }

            return batches;
        }

        /// <summary>
        /// Mix uses the following metadata as part of generating mixes: song title,
        /// genre, album name, artist name and artist metadata. This method validates
        /// that we have the required metadata for a given song.
        /// </summary>
        private bool IsMetadataValid(Product product)
        {
            return
                !string.IsNullOrWhiteSpace(product.Name) &&
                !string.IsNullOrWhiteSpace(product.ArtistName) &&
                product.TakenFrom != null &&
                !string.IsNullOrWhiteSpace(product.TakenFrom.Name) &&
                product.Genres != null &&
                product.Genres.Length > 0 &&
                !string.IsNullOrWhiteSpace(product.Genres[0].Name);
        }

        /// <summary>
        /// Method goes on reading the batches that are provided as part of the scanning,
        /// And than sends the batches to the backend. There is a delay in submitting each
        /// batch as sent by the backend.
        /// </summary>
        private async Task SendUsersCollectionAsync(IList<Product> batch, bool finalBatch)
        {
            // An empty batch stops here only when finalBatch is true; otherwise it is still sent.
            if (batch == null || !batch.Any())
            {
                if (finalBatch)
                {
                    this.RaiseMusicScannerUpdated(new MusicScannerUpdatedEventArg(MusicScanProgessState.Completed, 0, 0));
                    return;
                }
            }

            var response = await this._apiClient.UpdateUserCollectionAsync(batch, finalBatch, this.ClientType);

            var batchIndex = this.BatchIndex;
            // Count and ElementAt work over the list stored by ScanMediaAsync.
            var totalBatches = this.ScannedData.Count();

            if (response.Succeeded)
            {
                // BatchIndex starts at 0 and is advanced after each successful send, so it then
                // points at the next batch to send.
                this.BatchIndex++;
                batchIndex = this.BatchIndex;
                if (this.BatchIndex < totalBatches)
                {
                    // True when the next batch is the last one.
                    finalBatch = this.BatchIndex == totalBatches - 1;
                    this.RaiseMusicScannerUpdated(new MusicScannerUpdatedEventArg(MusicScanProgessState.Sending, batchIndex, totalBatches));

                    var tracks = this.ScannedData.ElementAt(batchIndex);

                    // An empty batch ends the chain without raising a Completed event.
                    if (tracks.Any())
                    {
                        await Task.Delay(this.SubmissionDelay);
                        await this.SendUsersCollectionAsync(tracks, finalBatch);
                    }
                }
                else if (this.BatchIndex == totalBatches)
                {
                    this.RaiseMusicScannerUpdated(new MusicScannerUpdatedEventArg(MusicScanProgessState.Completed, batchIndex, totalBatches));
                    this._musiclibraryIterator.Reset();
                }
                else
                {
                    // Reached only if BatchIndex goes past totalBatches.
                    this.RaiseMusicScannerUpdated(new MusicScannerUpdatedEventArg(MusicScanProgessState.Indeterminate, batchIndex, totalBatches));
                }
            }
            else
            {
                // Any failed response stops the chain and reports progress at the current index.
                this.RaiseMusicScannerUpdated(new MusicScannerUpdatedEventArg(MusicScanProgessState.Not, this.BatchIndex, totalBatches));
            }
        }

        private void RaiseMusicScannerUpdated(MusicScannerUpdatedEventArg e)
        {
            // Copied to a local so a handler that unsubscribes between the check and the call is
            // seen consistently.
            var handler = MusicScannerUpdated;

            if (handler != null)
            {
                MusicScannerUpdated(this, e);
            }
        }
    }
}
