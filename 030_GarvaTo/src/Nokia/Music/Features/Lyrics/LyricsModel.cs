namespace Nokia.Music.Features.Lyrics
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Features.Utilities.Logging;
    using Nokia.Music.Features.Utilities.Timers;
    using Nokia.Music.Private.Serialisation;

    /// <summary>
    ///     Model for displaying lyrics in a synchronised lyric viewer.
    /// </summary>
    public sealed class LyricsModel : NotifyPropertyChangedBase, ILyrics
    {
        #region Constants

        /// <summary>
        ///     Maximum time in milliseconds between updates of the active lyric.
        /// </summary>
        private const int MaxTimeDiff = 500;

        /// <summary>
        ///     There may be lyrics with really small offsets, we don't want events that are
        ///     super small.
        /// </summary>
        private const int MinTimeDiff = 100;

        #endregion

        #region Fields

        private readonly IPlayPosition _playPosition;

        private readonly ITimedEvent _timer;

        /// <summary>
        ///     The lyric cache
        /// </summary>
        private readonly LyricCache _lyricCache;

        /// <summary>
        ///     Index of the active lyric
        /// </summary>
        private int _activeLyricIndex;

        /// <summary>
        ///     The lyrics state
        /// </summary>
        private LyricsState _lyricsState;

        /// <summary>
        ///     True if there are synced lyrics running
        /// </summary>
        private bool _syncedLyricsRunning;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="LyricsModel"/> class.
        /// </summary>
        /// <param name="dispatcher">
        ///     The dispatcher.
        /// </param>
        public LyricsModel(IMusicClient apiClient, IDispatcher dispatcher, IPlayPosition playPosition, ITimedEvent timer = null)
            : base(dispatcher)
        {
            _playPosition = playPosition;
            // With no timer supplied, a TimedEvent is built on this model's dispatcher.
            _timer = timer ?? new TimedEvent(dispatcher);
            LyricCollection = new LyricCollection();
            LyricCollection.SetDispatcher(dispatcher);
            
            _lyricCache = new LyricCache(apiClient);
        }

        #endregion

        #region Public Events

        /// <summary>
        ///     Fires when the active lyric is updated
        /// </summary>
        public event Action ActiveLyricUpdated;

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets the name of the lyrics provider
        /// </summary>
        public string LyricsProvider { get; private set; }

        /// <summary>
        ///     Gets the lyric collection.
        /// </summary>
        public ILyricCollection LyricCollection { get; private set; }

        /// <summary>
        ///     Gets the index of the active lyric
        /// </summary>
        public int ActiveLyricIndex
        {
            get
            {
                return _activeLyricIndex;
            }

            private set
            {
                this.SetProperty(ref _activeLyricIndex, value);
            }
        }

        /// <summary>
        ///     Gets the state of the lyrics.
        /// </summary>
        public LyricsState LyricsState
        {
            get
            {
                return _lyricsState;
            }

            private set
            {
                this.SetProperty(ref _lyricsState, value);
            }
        }

        #endregion

        public void EnableSerialisation(ISerialiser serialiser)
        {
            _lyricCache.EnableSerialisation(serialiser);
        }

        #region Public Methods

        /// <summary>
        ///     Clear all the lyrics
        /// </summary>
        public void Clear()
        {
            EndSyncedLyrics();
    
            LyricsState = LyricsState.Uninitialised;
            LyricCollection.Clear();
            // -1 means no line is active.
            ActiveLyricIndex = -1;
        }

        public bool IsCurrentLoadedLyrics(LyricsRequest request, bool ignoreEntitlement)
        {
            return _lyricCache.IsCurrentLoadedLyrics(request, LyricsState, ignoreEntitlement);
        }

        /// <summary>
        ///     Loads the lyrics, first against the cache, then against the online service.
        /// </summary>
        /// <param name="isUserSignedIn">True if the user is signed in</param>
        public async Task Populate(LyricsRequest request, bool isUserSignedIn)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // The same lyrics are already loaded, so only restart syncing rather than clearing and
            // fetching again.
            if (IsCurrentLoadedLyrics(request, false))
            {
                BeginSyncedLyrics();
                return;
            }

            // Clear resets the state to Uninitialised, which the check after the fetch relies on
            // to detect a response with no usable lyrics.
            Clear();

            if (!request.IsValid)
            {
                // Track does not have enough information to perform a lookup for lyrics
                LyricsState = LyricsState.Unavailable;
                return;
            }

            var lyricsResponse = await _lyricCache.GetLyrics(request, isUserSignedIn);
            if (lyricsResponse != null)
            {
                var syncedLyrics = lyricsResponse.SyncedLyrics;

                LyricsProvider = lyricsResponse.LyricsProvider;

                // Preference order is synced lyrics, then full text, then snippet.
                if (syncedLyrics != null && syncedLyrics.Count > 0)
                {
                    Logger.Debug(this, "Synced lyrics retrieved.");

                    LyricsState = LyricsState.Synced;
                    LyricCollection.ReplaceWith(syncedLyrics);

                    BeginSyncedLyrics();
                }
                else if (!string.IsNullOrEmpty(lyricsResponse.FullLyrics))
                {
                    Logger.Debug(this, "Full (Available) lyrics retrieved.");

                    LyricsState = LyricsState.Available;
                    PopulateLyricCollection(lyricsResponse.FullLyrics);
                }
                else if (!string.IsNullOrEmpty(lyricsResponse.Snippet))
                {
                    Logger.Debug(this, "Snippet lyrics retrieved.");

                    LyricsState = LyricsState.Snippet;
                    PopulateLyricCollection(lyricsResponse.Snippet);
                }

                // Still Uninitialised means the response held none of the three kinds. A null
                // response leaves the state Uninitialised rather than Unavailable.
                if (LyricsState == LyricsState.Uninitialised)
                {
                    Logger.Warning(this, "Lyrics unavailable.");
                    LyricsState = LyricsState.Unavailable;
                }
            }
        }

        /// <summary>
        ///     Toggles the current state of syncing lyrics.
        /// </summary>
        /// <param name="enable">
        ///     The enable.
        /// </param>
        public void SetEnabledState(bool enable)
        {
            if (enable)
            {
                BeginSyncedLyrics();
            }
            else
            {
                EndSyncedLyrics();
            }
        }

        #endregion

        /// <summary>
        ///     Begins sync lyrics.
        /// </summary>
        private void BeginSyncedLyrics()
        {
            // Only timed lyrics are synced; full text and snippets have no timestamps to follow.
            if (LyricsState != LyricsState.Synced)
            {
                // Unable to sync lyrics
                return;
            }

            // Guards against subscribing to SeekEnded twice, which would run OnSeekEnded twice per
            // seek.
            if (_syncedLyricsRunning == true)
            {
                // lyrics are already synced
                return;
            }

            _syncedLyricsRunning = true;
            _playPosition.SeekEnded += OnSeekEnded;

            MoveToNextSyncedLyric();
        }

        /// <summary>
        ///  Event handler for <see cref="IPlayPosition.SeekEnded"/> event.
        /// </summary>
        /// <param name="playPosition">
        /// The play position.
        /// </param>
        private void OnSeekEnded(TimeSpan playPosition)
        {
            // After a seek the index is set straight away (renderers are told when it changed), and
            // the pending timer is disposed so two timer chains never run at once.
            var oldId = ActiveLyricIndex;
            ActiveLyricIndex = LyricCollection.LyricIndexFor(playPosition);
            if (ActiveLyricIndex != -1 && oldId != ActiveLyricIndex && ActiveLyricUpdated != null)
            {
                ActiveLyricUpdated();
            }
            _timer.Dispose();
            MoveToNextSyncedLyric();
        }

        /// <summary>
        ///     Ends the synced lyrics.
        /// </summary>
        private void EndSyncedLyrics()
        {
            // The state must still be Synced here, which is why Clear calls this before resetting
            // LyricsState; otherwise the SeekEnded handler and timer would be left running.
            if (LyricsState == LyricsState.Synced)
            {
                _syncedLyricsRunning = false;
                _playPosition.SeekEnded -= OnSeekEnded;
                if (_timer != null)
                {
                    _timer.Dispose();
                }
            }
        }

        /// <summary>
        ///     Moves to the next synced lyric.
        /// </summary>
        private void MoveToNextSyncedLyric()
        {
            // All work runs on the UI dispatcher, so the index, the event and the timer restart
            // happen on one thread even when called from the timer or a seek.
            Dispatch.ToUi(() =>
                {
                    var previousLyricsIndex = ActiveLyricIndex;
                    var playPosition = _playPosition.PlayPosition;

                    // LyricIndexFor returns -1 when no lyric matches the position; returning here
                    // also stops the timer chain, and only a seek or a new BeginSyncedLyrics
                    // restarts it.
                    ActiveLyricIndex = LyricCollection.LyricIndexFor(playPosition);
                    if (ActiveLyricIndex == -1)
                    {
                        return;
                    }

                    // The event fires only when the index actually changes, so the repeated ticks
                    // while one line stays active raise nothing.
                    if (ActiveLyricUpdated != null && previousLyricsIndex != ActiveLyricIndex)
                    {
                        ActiveLyricUpdated();
                    }

                    Logger.Debug(this, "Active Lyric Updated.");

                    var nextLyricIndex = ActiveLyricIndex + 1;
                    // Checked after the index update so a tick that arrives after EndSyncedLyrics
                    // still updates the line once but never schedules another.
                    if (_syncedLyricsRunning)
                    {
                        // moveToNext by MaxTimeDiff unless there's an earlier next lyric
                        long nextMoveTimeDiff = MaxTimeDiff;

                        if (nextLyricIndex < LyricCollection.Count)
                        {
                            // Delay until the next line starts, clamped to 100..500 ms. Example:
                            // at 12,000 ms with the next line at 12,040 ms the 40 ms gap becomes
                            // 100; with it at 15,000 ms the 3,000 ms gap becomes 500, so the
                            // position is checked again at least twice a second.
                            nextMoveTimeDiff = LyricCollection[nextLyricIndex].TimeStamp - (long)playPosition.TotalMilliseconds;

                            if (nextMoveTimeDiff < MinTimeDiff)
                            {
                                nextMoveTimeDiff = MinTimeDiff;
                            }
                            else if (nextMoveTimeDiff > MaxTimeDiff)
                            {
                                nextMoveTimeDiff = MaxTimeDiff;
                            }
                        }

                        _timer.Start(TimeSpan.FromMilliseconds(nextMoveTimeDiff), MoveToNextSyncedLyric);
                    }
                });
        }

        /// <summary>
        ///     Populates the lyric collection.
        /// </summary>
        /// <param name="freeLyricsText">
        ///     The free lyrics text.
        /// </param>
        private void PopulateLyricCollection(string freeLyricsText)
        {
            // Windows line endings are normalised first so splitting on '\n' leaves no stray '\r'.
            var lyrics = freeLyricsText.Replace("\r\n", "\n");
            var lyricsList = new System.Collections.Generic.List<Private.Types.Lyrics.LyricLine>();

            // Each line gets timestamp 0 and its own position as index. Blank lines are kept, so
            // the line count matches the text.
            for (int i = 0; i < lyrics.Split('\n').Length; i++)
            {
                string lyric = lyrics.Split('\n')[i];
                lyricsList.Add(new Private.Types.Lyrics.LyricLine(lyric.Trim(), 0, i));
            }

            LyricCollection.ReplaceWith(lyricsList);
        }
    }
}
