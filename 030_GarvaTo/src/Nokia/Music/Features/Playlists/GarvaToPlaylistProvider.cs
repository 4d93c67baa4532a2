/*
 * Supplies a forward-only, endless stream of radio tracks for one mix. A queue of products is
 * seeded from the mix's own radio tracks during initialisation, then topped up through the music
 * client whenever it holds fewer than five items; NextAsync takes tracks from the front. Before
 * each fetch the account is moved to anonymous state, and the fetch is skipped if that does not
 * succeed. A bad-request reply triggers one retry from index zero, while other failures are
 * exposed through ErrorState.
 */
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Data;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Playlists
{
    public sealed class GarvaToPlaylistProvider : InitialisableLockBase, IPlaylistProvider
    {
        /// <summary>
        /// Static, so every provider instance in the process shares this lock and the random
        /// generator below.
        /// </summary>
        private static readonly object QueueLock = new object();
        private static readonly Random Random = new Random(); 
        private const int MinQueueSize = 5;
        
        private readonly int _resumeIndex;
        private bool _resumeIndexUsed;
        private readonly SoundQuality _quality;
        private readonly bool _offlineMode;

        /// <summary>
        /// Replaced by the caller's list when one is passed to the constructor.
        /// </summary>
        private readonly IList<Product> _queue = new List<Product>();

        public GarvaToPlaylistProvider(
            IDispatcher dispatcher,
            Mix mix,
            ICommonMusicDataContext dataContext,
            IMusicClient musicClient,
            IAccount account,
            SoundQuality quality = SoundQuality.Medium,
            int resumeIndex = -1,
            IList<Product> specificQueueImplementation = null,
            bool offlineMode = false)
            : base(dispatcher)
        {
            if (specificQueueImplementation != null)
            {
                _queue = specificQueueImplementation;
            }

            _quality = quality;
            _resumeIndex = resumeIndex;
            _offlineMode = offlineMode;

            Mix = mix;
            DataContext = dataContext;
            MusicClient = musicClient;
            Account = account;
            Seeds = BuildSeedCollection(Mix.Id);
        }

        public string SessionId { get; private set; }

        public SeedCollection Seeds { get; private set; }

        /// <summary>
        /// Offline use fetches 50 tracks per request; online use fetches only enough to refill the
        /// minimum queue of five.
        /// </summary>
        private int NumTracksToRequest { get { return _offlineMode ? 50 : MinQueueSize; } }

        private Mix Mix { get; set; }

        private IMusicClient MusicClient { get; set; }

        private ICommonMusicDataContext DataContext { get; set; }

        private IAccount Account { get; set; }

        public bool IsStreamingPlaylist
        {
            get { return true; }
        }

        public bool IsSkipRestricted
        {
            get { return true; }
        }

        public int Id
        {
            get { throw new NotImplementedException("This needs to correspond to a DB ID...I don't agree but I don't even use this property so...meh. However we should decide this once and for all before the new DB goes live in a client"); }
        }

        public string EntityId
        {
            get { return Mix.Id; }
        }

        public string Name
        {
            get { return Mix.Name; }
        }

        /// <summary>
        /// Always true, yet NextAsync can still return null when no track could be fetched.
        /// </summary>
        public bool HasNext
        {
            get { return true; }
        }

        public bool HasPrevious
        {
            get { return false; }
        }

        public GarvaToErrorState ErrorState { get; private set; }

        /// <summary>
        /// Tops up the queue first, then removes the front track under the lock. Online, the
        /// track's station index is stored so a later session can resume after it. The result is
        /// null if the queue is still empty.
        /// </summary>
        public async Task<IPlaylistItem> NextAsync()
        {
            await UpdateQueueIfRequired();

            Product product = null;

            lock (QueueLock)
            {
                if (_queue.Count > 0)
                {
                    product = _queue[0];

                    _queue.RemoveAt(0);
                }
            }

            if (product != null && !_offlineMode)
            {
                DataContext.RecordLastPlayedTrackIndexForMix(this.Mix, product.StationTrackIndex);
            }

            return product != null ? new ProductPlaylistItem(product, _quality) : null;
        }

        public Task<IPlaylistItem> CurrentAsync()
        {
            throw new NotSupportedException("CurrentAsync");
        }

        public Task<IPlaylistItem> PreviousAsync()
        {
            throw new NotSupportedException("PreviousAsync");
        }

        public void Reset()
        {
            throw new NotSupportedException("Reset");
        }

        public bool CanShuffle
        {
            get { return false; }
        }

        public bool IsShuffled
        {
            get { return false; }
            // Assignments are ignored.
            set { }
        }

        public bool CanRepeat
        {
            get { return true; }
        }

        public bool IsRepeating
        {
            get { return true; }
            // Assignments are ignored, so this stays true.
            set { }
        }
        
        /// <summary>
        /// The mix's bundled tracks go in first, so the top-up that follows only fetches what is
        /// needed to reach five. Initialisation succeeds only if at least one track ends up queued.
        /// </summary>
        protected override async Task<bool> InitialiseCore()
        {
            InsertTracksToQueue(Mix.RadioTracks);

            await UpdateQueueIfRequired();

            if (_queue.Count > 0)
            {
                if (!_offlineMode)
                {
                    DataContext.RecordStationPlay(Mix);
                }
                
                return true;
            }

            return false;
        }

        /// <summary>
        /// With five or more queued, no request is made. With three queued, no resume index and a
        /// last queued track at station index 12, the request starts at 13. The resume flag is set
        /// only after a request is sent, so if the account step fails, the resume index is still
        /// used next time.
        /// </summary>
        private async Task UpdateQueueIfRequired()
        {
            if (_queue.Count >= MinQueueSize)
            {
                return;
            }

            // A resume index from the constructor takes precedence over the computed index on
            // the first request only.
            int startIndex = _resumeIndex > -1 && !_resumeIndexUsed ? _resumeIndex : GetNextRequestIndexForStation();

            bool createdNewSession = (await Account.ToStateAsync(AccountStateRequirement.Anonymous)).Status == AuthStatus.Ok;

            if (!createdNewSession)
            {
                return;
            }

            var response = await MusicClient.GetRadioStationAsync(Mix.Id, NumTracksToRequest, startIndex);
            _resumeIndexUsed = true;

            await HandleRadioResponseAsync(response, resetIfRequired: true);
        }

        /// <summary>
        /// The random start of 0 to 49 is kept only when the queue is empty and the data context
        /// leaves it unchanged. It is passed by reference so a stored play position can replace it.
        /// </summary>
        private int GetNextRequestIndexForStation()
        {
            var startIndex = Random.Next(50);

            lock (QueueLock)
            {
                if (_queue.Count > 0)
                {
                    // The last track in the queue is the last one fetched, so continue from the index after it.
                    var lastTrackInQueue = _queue.Last();

                    startIndex = lastTrackInQueue.StationTrackIndex + 1;
                }
                else
                {
                    // The queue is empty so we need to check for tracks from the DB
                    DataContext.GetNextPlayIndexForMixIfAvailable(Mix, ref startIndex);
                }
            }

            return startIndex;
        }

        /// <summary>
        /// Only the first call passes resetIfRequired as true; the retry passes false, so a second
        /// bad request sets ErrorState instead of retrying again.
        /// </summary>
        private async Task HandleRadioResponseAsync(Response<Mix> response, bool resetIfRequired = false)
        {
            if (response.Succeeded)
            {
                InsertTracksToQueue(response.Result.RadioTracks);
            }
            else
            {
                var ex = response.Error as ApiCallFailedException;

                if (ex != null && ex.StatusCode == HttpStatusCode.BadRequest && resetIfRequired)
                {
                    // If the account cannot reach anonymous state here, the failure leaves
                    // ErrorState unchanged.
                    var doCallSession = (await Account.ToStateAsync(AccountStateRequirement.Anonymous)).Status == AuthStatus.Ok;

                    if (doCallSession)
                    {
                        var retryResponse = await MusicClient.GetRadioStationAsync(Mix.Id, NumTracksToRequest, 0);

                        await HandleRadioResponseAsync(retryResponse);
                    }
                }
                else
                {
                    ErrorState = (GarvaToErrorState)response.AsGarvaToError();
                }
            }
        }

        /// <summary>
        /// Except removes tracks the comparer matches against those already queued, and also
        /// duplicates within the incoming list, while keeping the incoming order.
        /// </summary>
        private void InsertTracksToQueue(IList<Product> tracks)
        {
            if (tracks != null && tracks.Any())
            {
                lock (QueueLock)
                {
                    foreach (var track in tracks.Except(_queue, new MixTrackComparer()))
                    {
                        _queue.Add(track);
                    }
                }
            }
        }

        /// <summary>
        /// Same top-up as NextAsync, without taking a track.
        /// </summary>
        public async Task RefreshAsync()
        {
            await UpdateQueueIfRequired();
        }

        /// <summary>
        /// The station is seeded only by the mix's id.
        /// </summary>
        private static SeedCollection BuildSeedCollection(string mixId)
        {
            return new SeedCollection(new[] { Seed.FromMixId(mixId) });
        }
    }
}
