/*
 * Loads lyrics for a track through LyricCache and exposes them as a line collection, a LyricsState
 * and an active line index for binding. Populate picks the richest form the response holds: synced
 * lines start a timer loop, while full text or a snippet is split into plain lines. The loop in
 * MoveToNextSyncedLyric runs through the UI dispatcher, reads the play position, updates
 * ActiveLyricIndex and reschedules itself, and SeekEnded jumps it straight to the new position.
 * _syncedLyricsRunning and the SeekEnded subscription are set together in BeginSyncedLyrics and
 * undone together in EndSyncedLyrics.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Timers;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types.Lyrics;
using Nokia.Music;

namespace GarvaTo.Features.Lyrics
{
    public sealed class LyricsModel : NotifyPropertyChangedBase, ILyrics
    {
        /// <summary>
        /// Bounds in milliseconds on the delay between ticks of the synced loop; the upper bound
        /// also applies after the last line, so the loop keeps polling the position.
        /// </summary>
        private const int MaxTimeDiff = 500;
        private const int MinTimeDiff = 100;

        private readonly IPlayPosition _playPosition;
        private readonly ITimedEvent _timer;

        // Cache the last tried synced lyrics
        private readonly LyricCache _lyricCache;
        private int _activeLyricIndex;
        private LyricsState _lyricsState;
        private bool _syncedLyricsRunning;

        public LyricsModel(IMusicClient apiClient, IDispatcher dispatcher, IPlayPosition playPosition, ITimedEvent timer = null)
            : base(dispatcher)
        {
            _playPosition = playPosition;
            // A timer passed in replaces the default, which is built on this model's dispatcher.
            _timer = timer ?? new TimedEvent(Dispatch);
            LyricCollection = new LyricCollection();
            LyricCollection.SetDispatcher(Dispatch);
            _lyricCache = new LyricCache(apiClient);
        }

        public void EnableSerialisation(ISerialiser serialiser)
        {
            _lyricCache.EnableSerialisation(serialiser);
        }

        public string LyricsProvider
        {
            get;
            private set;
        }

        public ILyricCollection LyricCollection
        {
            get;
            private set;
        }

        public int ActiveLyricIndex
        {
            get { return _activeLyricIndex; }
            private set { SetProperty(ref _activeLyricIndex, value); }
        }

        public LyricsState LyricsState
        {
            get { return _lyricsState; }
            private set { SetProperty(ref _lyricsState, value); }
        }

        public void Clear()
        {
            // EndSyncedLyrics only acts while the state is still Synced, so it must run before the
            // state is reset below.
            EndSyncedLyrics();
            LyricsState = LyricsState.Uninitialised;
            LyricCollection.Clear();
            ActiveLyricIndex = -1;
        }

        public bool IsCurrentLoadedLyrics(LyricsRequest request, bool ignoreEntitlement)
        {
            return _lyricCache.IsCurrentLoadedLyrics(request, LyricsState, ignoreEntitlement);
        }

        public event Action ActiveLyricUpdated;

        public async Task Populate(LyricsRequest request, bool isUserSignedIn)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            
            // Same request with lyrics already shown: only restart the synced loop, which does
            // nothing unless the state is Synced and the loop is stopped.
            if(IsCurrentLoadedLyrics(request, false))
            {
                BeginSyncedLyrics();
                return;
            }

            Clear();
            
            if (!request.IsValid)
            {
                LyricsState = LyricsState.Unavailable;
                return;
            }

            // GetLyrics returns null when a later call started while this one awaited the service,
            // and then the state is left Uninitialised.
            var response = await _lyricCache.GetLyrics(request, isUserSignedIn);
            if (response != null)
            {
                var syncedLyrics = response.SyncedLyrics;
                LyricsProvider = response.LyricsProvider;
                if (syncedLyrics != null && syncedLyrics.Count > 0)
                {
                    Logger.Debug(this, "Synced lyrics retrieved.");
                    LyricsState = LyricsState.Synced;
                    LyricCollection.ReplaceWith(syncedLyrics);
                    BeginSyncedLyrics();

                }
                else if (!string.IsNullOrEmpty(response.FullLyrics))
                {
                    Logger.Debug(this, "Full (Available) lyrics retrieved.");
                    LyricsState = LyricsState.Available;
                    PopulateLyricCollection(response.FullLyrics);
                }
                else if (!string.IsNullOrEmpty(response.Snippet))
                {
                    Logger.Debug(this, "Snippet lyrics retrieved.");
                    LyricsState = LyricsState.Snippet;
                    PopulateLyricCollection(response.Snippet);
                }
                // None of the three forms was present, since Clear set Uninitialised above.
                if (LyricsState == LyricsState.Uninitialised)
                {
                    Logger.Warning(this, "Lyrics unavailable.");
                    LyricsState = LyricsState.Unavailable;
                }
            }
        }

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

        private void BeginSyncedLyrics()
        {
            if (LyricsState != LyricsState.Synced)
            {
                return;
            }

            if (_syncedLyricsRunning)
            {
                return;
            }
            // Guarded by the flag above so SeekEnded is subscribed at most once per running loop.
            _syncedLyricsRunning = true;
            _playPosition.SeekEnded += OnSeekEnded;
            MoveToNextSyncedLyric();
        }

        private void OnSeekEnded(System.TimeSpan playPosition)
        {
            // Jump straight to the line for the seek target, then dispose the current timer and
            // restart the loop from that position.
            var oldId = ActiveLyricIndex;
            ActiveLyricIndex = LyricCollection.LyricIndexFor(playPosition);
            if (ActiveLyricIndex != -1 && oldId != ActiveLyricIndex && ActiveLyricUpdated != null)
            {
                ActiveLyricUpdated();
            }
            _timer.Dispose();
            MoveToNextSyncedLyric();
        }

        private void EndSyncedLyrics()
        {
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

        private void MoveToNextSyncedLyric()
        {
            Dispatch.ToUi(() =>
            {
                var oldId = ActiveLyricIndex;

                var position = _playPosition.PlayPosition;
                ActiveLyricIndex = LyricCollection.LyricIndexFor(position);
                // LyricIndexFor gives -1 only for an empty collection, as after Clear; returning
                // here schedules no further tick, so the loop ends.
                if (ActiveLyricIndex == -1)
                {
                    //User stopped play and no updates can be made
                    return;
                }
                if (ActiveLyricUpdated != null)
                {
                    if (oldId != ActiveLyricIndex)
                    {
                        ActiveLyricUpdated();
                    }
                }
                Logger.Debug(this, "Active Lyric Updated.");

                var nextId = ActiveLyricIndex + 1;

                // Only reschedule while the loop is running; after EndSyncedLyrics the current
                // tick finishes without starting another.
                if (_syncedLyricsRunning)
                {
                    long timePoint = MaxTimeDiff;
                    
                    if (nextId < LyricCollection.Count)
                    {
                        // Delay until the next line's stamp, clamped to 100..500 ms; e.g. next
                        // line at 3000 ms and position 2700 gives 300, position 2950 gives 50
                        // raised to 100, position 1000 gives 2000 cut to 500.
                        timePoint = LyricCollection[nextId].TimeStamp - (long)position.TotalMilliseconds;
                        if (timePoint < MinTimeDiff)
                        {
                            timePoint = MinTimeDiff;
                        }
                        else if (timePoint > MaxTimeDiff)
                        {
                            timePoint = MaxTimeDiff;
                        }
                    }

                    _timer.Start(TimeSpan.FromMilliseconds(timePoint), MoveToNextSyncedLyric, false);
                }
            });
        }

        private void PopulateLyricCollection(string freeLyricsText)
        {
            // replace \r\n with just \n to get consistent newline characters
            var normalisedFreeLyricsText = freeLyricsText.Replace("\r\n", "\n");

            // Each text line becomes a LyricLine trimmed of spaces, with 0 and its line number;
            // "a\r\nb\n" becomes "a", "b" and an empty last line.
            var lyrics = new List<LyricLine>();
            for (var i = 0; i < normalisedFreeLyricsText.Split('\n').Length; ++i)
            {
                var item = normalisedFreeLyricsText.Split('\n')[i];
                lyrics.Add(new LyricLine(item.Trim(), 0, i));
            }
            LyricCollection.ReplaceWith(lyrics);
        }
    }
}
