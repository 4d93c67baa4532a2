namespace GarvaTo.Features.MusicScanner
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using GarvaTo;
    using Nokia.Music.Private.Types;
    using Nokia.Music.Types;
    using Nokia.Music;

    #endregion

    /// <summary>
    ///     This class represent one agent's music scan
    /// </summary>
    public sealed class MusicScanner : IMusicScanner
    {
        #region Constants

        /// <summary>
        /// Batch size used before the service answers and whenever it returns no batch info.
        /// </summary>
        private const int DefaultBatchSize = 100;
        
        /// <summary>
        /// Lower bound applied by MaximumBatchSize, so a batch always holds at least one song.
        /// </summary>
        private const int MinimumBatchSize = 1;

        /// <summary>
        /// Upper bound in milliseconds applied by SubmissionDelay, so a larger value from the
        /// service is cut to 50 seconds.
        /// </summary>
        private const int MaximumSubmissionDelay = 50000; // 50s

        /// <summary>
        /// Pause in milliseconds between batch uploads, used when the service returns no batch
        /// info.
        /// </summary>
        private const int DefaultSubmissionDelay = 200; // 0.2s

        #endregion

        #region Fields

        private readonly IMusicClient _apiClient;

        private readonly IMusicLibraryIterator _musiclibraryIterator;

        private bool _cancelled;

        private int _batchSize;

        private int _submissionDelay;

        #endregion

        #region Constructors and Destructors

        public MusicScanner(IMusicClient apiClient, IMusicLibraryIterator musiclibraryIterator)
        {
            // Runs before any field is set, so a null argument throws and no half-built scanner
            // exists.
            ValidateParameters(apiClient, musiclibraryIterator);
            _apiClient = apiClient;
            _musiclibraryIterator = musiclibraryIterator;

            MaximumBatchSize = DefaultBatchSize;
            SubmissionDelay = DefaultSubmissionDelay;
        }
        
        #endregion

        #region Public Events

        public event EventHandler<MusicScannerSongScannedEventArg> SongScanned;

        public event EventHandler<MusicScannerUpdatedEventArg> MusicScannerUpdated;

        #endregion

        #region Properties

        private IEnumerable<List<Product>> ScannedData { get; set; }

        private int BatchIndex { get; set; }

        private int MaximumBatchSize
        {
            get
            {
                return _batchSize;
            }

            set
            {
                // A zero or negative size from the service would make every batch check start a
                // new list; here, for example, 0 or -5 becomes 1.
                if (value < MinimumBatchSize)
                {
                    value = MinimumBatchSize;
                }

                _batchSize = value;
            }
        }

        private int SubmissionDelay
        {
            get
            {
                return _submissionDelay;
            }

            set
            {
                // Only the upper limit is applied; a value of 70000 becomes 50000, while values
                // below the limit are kept as given.
                if (value > MaximumSubmissionDelay)
                {
                    value = MaximumSubmissionDelay;
                }

                _submissionDelay = value;
            }
        }

        public string UserId { get; set; }

        public ClientType ClientType { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     To Start Scan Music
        /// </summary>
        /// <returns></returns>
        public async Task ScanMediaAsync()
        {
            // Clears state from an earlier run, so a scanner cancelled before can scan again and
            // batch numbering restarts at 0.
            _cancelled = false;
            BatchIndex = 0;

            // Get Batch info from Music API
            var batchInfo = await GetScanBatchInfo();

            // A null batch info falls back to the defaults, so a missing service answer still
            // allows a scan.
            MaximumBatchSize = batchInfo != null ? batchInfo.MaxBatchSize : DefaultBatchSize;
            SubmissionDelay = batchInfo != null ? batchInfo.SubmissionDelay : DefaultSubmissionDelay;

            // ScanLocalMedia returns a List, so later Count and ElementAt calls read the stored
            // batches and do not scan the library again.
            ScannedData = ScanLocalMedia();

            // A cancel during the scan leaves ScannedData empty, so nothing is uploaded.
            if (_cancelled)
            {
                return;
            }

            // Batch the scanned data enumeration
            IList<List<Product>> scannedDataList = ScannedData as IList<List<Product>> ??
                                                   ScannedData.ToList();

            // Send the first
            await SendUsersCollectionAsync(scannedDataList.FirstOrDefault(), scannedDataList.Count <= 1);
        }

        public void CancelScan()
        {
            _cancelled = true;
            // Resetting the iterator lets the next ScanMediaAsync start from the first song.
            _musiclibraryIterator.Reset();
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Get batch information form Batch Endpoint
        /// </summary>
        /// <returns></returns>
        private async Task<Nokia.Music.Private.Types.UserCollection.BatchUploadInfo> GetScanBatchInfo()
        {
            Response<Nokia.Music.Private.Types.UserCollection.BatchUploadInfo> response = await _apiClient.BrowseUserCollectionAsync();
            // Result may be null; the caller then uses the default batch size and delay.
            return response.Result;
        }

        /// <summary>
        ///     Validate that the parameters passed to the constructor are valid.
        /// </summary>
        /// <param name="apiClient">The api client that will be used to make requests.</param>
        /// <param name="musiclibraryIterator">The handler to iterate through the music library.</param>
        /// <exception cref="ArgumentNullException">Thrown if any parameter is null</exception>
        private void ValidateParameters(IMusicClient apiClient, IMusicLibraryIterator musiclibraryIterator)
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
        /// Always returns at least one batch, which may be empty, unless the scan was cancelled.
        /// With a size of 100, 250 valid songs give batches of 100, 100 and 50.
        /// </summary>
        private IEnumerable<List<Product>> ScanLocalMedia()
        {
            int scannedSongCount = 0;
            this.RaiseMusicScannerUpdated(
                new MusicScannerUpdatedEventArg(MusicScanProgessState.Scanning, 0, 0));

            // Initiate batch list
            var batchList = new List<List<Product>>
            {
                new List<Product>()
            };

            // while has next()
            while (_musiclibraryIterator.HasNext && !_cancelled)
            {
                // get next song
                Product nextSong = _musiclibraryIterator.GetNextSong();

                // validate album metadata
                if (IsMetadataValid(nextSong))
                {
                    // Check if current batch has reached the maximum batch size
                    if (batchList.Last().Count >= MaximumBatchSize)
                    {
                        // At max batch size, so start collecting a new set of Products.
                        batchList.Add(new List<Product>());
                    }

                    // Add the Product to the last batch in the list
                    batchList.Last().Add(nextSong);

                    // Increment the number of scanned songs
                    scannedSongCount++;
                }

                // Raise song scanned event
                if (this.SongScanned != null)
                {
                    // Raised for every song read, including rejected ones, but the count covers
                    // only songs that passed IsMetadataValid.
                    this.SongScanned(this, new MusicScannerSongScannedEventArg(scannedSongCount));
                }
            }

            if (_cancelled)
            {
                // Part of a cancelled scan is thrown away, so a partial library is never uploaded.
                batchList.Clear();
            }

            return batchList;
        }

        /// <summary>
        ///     All non-nullable fields must be a non-empty string.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <returns>
        ///     A boolean value indicating whether the product is valid for sending to the MusicAPI.
        /// </returns>
        private bool IsMetadataValid(Product product)
        {
            // Only the first genre is checked; later entries in Genres may be blank.
            return !string.IsNullOrWhiteSpace(product.Name) && !string.IsNullOrWhiteSpace(product.ArtistName)
                   && product.TakenFrom != null && !string.IsNullOrWhiteSpace(product.TakenFrom.Name)
                   && (product.Genres != null && product.Genres.Length > 0
                       && !string.IsNullOrWhiteSpace(product.Genres[0].Name));
        }

        private async Task SendUsersCollectionAsync(IList<Product> batch, bool finalBatch)
        {
            // Determine whether this is the last batch being sent
            // If the batch parameter is empty then this  is the last batch
            bool lastBatch = batch == null || !batch.Any();
            // A null or empty batch is treated the same way. It ends the run only when finalBatch
            // is set; otherwise the empty batch is still sent to the service.
            if (lastBatch)
            {
                // We have completed scanning and batch is empty since we previously sent
                // the last batch in an earlier call to this method, therefore,
                // the scanningAndUploading is complete
                if (finalBatch)
                {
                    RaiseMusicScannerUpdated(new MusicScannerUpdatedEventArg(MusicScanProgessState.Completed, 0, 0));
                    return;
                }
            }

            Response response =
                await _apiClient.UpdateUserCollectionAsync(batch, finalBatch, ClientType);

            int currentBatch = BatchIndex + 1;
            // ScannedData is counted on each call, so totalBatches matches the number of stored
            // batches.
            int totalBatches = ScannedData.Count();

            // BatchIndex moves forward only after a successful upload, so each call sends the next
            // stored batch.
            if (response.Succeeded)
            {
                if (currentBatch < totalBatches)
                {
                    // Check if this batch is the last batch
                    finalBatch = currentBatch == totalBatches - 1;

                    // Increment the batch counter
                    BatchIndex++;

                    // Update the progress indicator
                    this.RaiseMusicScannerUpdated(new MusicScannerUpdatedEventArg(MusicScanProgessState.Sending, currentBatch, totalBatches));

                    // Get the scanned songs list to Upload
                    List<Product> songsToUpload = ScannedData.ElementAt(currentBatch);

                    // An empty batch stops the chain without a Completed event.
                    if (songsToUpload.Any())
                    {
                        // Wait a little bit before we submit the next batch to the service
                        await Task.Delay(SubmissionDelay);

                        // Send the next songs to Upload to service
                        await SendUsersCollectionAsync(songsToUpload, finalBatch);
                    }
                }
                else if (currentBatch == totalBatches)
                {
                    // Raise the completed event
                    RaiseMusicScannerUpdated(new MusicScannerUpdatedEventArg(MusicScanProgessState.Completed, currentBatch, totalBatches));

                    // The library has finished iterating so reset for the next scan
                    _musiclibraryIterator.Reset();
                }
                else
                {
                    // Reached only when BatchIndex has gone past the batch count.
                    RaiseMusicScannerUpdated(new MusicScannerUpdatedEventArg(MusicScanProgessState.Indeterminate, currentBatch, totalBatches));
                }
            }
            else
            {
                // A failed upload stops the chain. No later batch is sent, and the iterator is not
                // reset.
                RaiseMusicScannerUpdated(new MusicScannerUpdatedEventArg(MusicScanProgessState.Not, BatchIndex, totalBatches));
            }
        }

        /// <summary>
        /// Handlers run on the calling thread, in line with the upload chain.
        /// </summary>
        private void RaiseMusicScannerUpdated(MusicScannerUpdatedEventArg e)
        {
            if (MusicScannerUpdated != null)
            {
                MusicScannerUpdated(this, e);
            }
        }

        #endregion
    }

    public class MusicScannerSongScannedEventArg : EventArgs
    {
        #region Constructors and Destructors

        public MusicScannerSongScannedEventArg(int songScanned)
        {
            SongScanned = songScanned;
        }

        #endregion

        #region Properties

        public int SongScanned { get; private set; }

        #endregion
    }

    public class MusicScannerUpdatedEventArg : EventArgs
    {
        #region Constructors and Destructors

        public MusicScannerUpdatedEventArg(
            MusicScanProgessState musicScanProgessState, int currentBatch, int totalBatches)
        {
            MusicScanProgessState = musicScanProgessState;
            CurrentBatch = currentBatch;
            TotalBatches = totalBatches;
        }

        #endregion

        #region Properties

        public MusicScanProgessState MusicScanProgessState { get; private set; }

        public int TotalBatches { get; private set; }

        public int CurrentBatch { get; private set; }

        #endregion
    }
}
