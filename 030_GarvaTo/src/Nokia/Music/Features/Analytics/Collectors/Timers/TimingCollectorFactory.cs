/*
 * Hands out one playback-start timer for each of four event targets: online and offline playback,
 * and online and offline skip. Each timer is created lazily on its first request and then reused.
 * The timers live in static fields, so every factory instance returns the same timer for a given
 * target, built with the engine, clock, player and client of the instance that created it first.
 * Player has to be set before a target is first requested, because the timer captures the player
 * when it is constructed.
 */
using System;
using Nokia.Music.Private.Analytics;
using IDeviceDetails = Nokia.Music.Features.ClientSpecific.IDeviceDetails;
using IPlayer = Nokia.Music.Features.Player.IPlayer;
using UserEventTarget = Nokia.Music.Types.UserEventTarget;

namespace Nokia.Music.Features.Analytics.Collectors.Timers
{
    public class TimingCollectorFactory : ITimingCollectorFactory
    {
        private readonly IAnalyticsEngine _engine;
        private readonly IClock _clock;
        /// <summary>
        /// Guards the null check and creation below so two threads asking for the same target at
        /// once get a single timer; it belongs to this instance.
        /// </summary>
        private readonly object _lock = new object();
        private IPlayer _player;
        /// <summary>
        /// Static, so this timer outlives the factory that made it and is shared with every other
        /// instance.
        /// </summary>
        private static PlaybackStartTimer _onlinePlaybackTimingCollector;
        private static PlaybackStartTimer _offlinePlaybackTimingCollector;
        private static PlaybackStartTimer _offlineSkipTimingCollector;
        private static PlaybackStartTimer _onlineSkipTimingCollector;
        private IMusicClient _musicClient;
        private IDeviceDetails _deviceDetails;

        public TimingCollectorFactory(IAnalyticsEngine engine, IClock clock, IMusicClient musicClient, IDeviceDetails deviceDetails)
        {
            this._engine = engine;
            this._clock = clock;
            this._musicClient = musicClient;
            this._deviceDetails = deviceDetails;            
        }

        public IPlayer Player
        {
            // Only timers created after this assignment receive the new player; ones already
            // cached keep the player they were built with.
            set
            {
                _player = value;
            }
        }

        public ITimingAnalyticsCollector GetCollector(UserEventTarget target)
        {
            switch (target)
            {
                case UserEventTarget.OnlinePlayback:
                    // Reading and assigning inside one lock stops two callers from each creating a
                    // timer and one of them being lost.
                    lock (_lock)
                    {
                        if (_onlinePlaybackTimingCollector == null)
                        {
                            _onlinePlaybackTimingCollector = new PlaybackStartTimer(_engine, _clock, target, _player, _musicClient, _deviceDetails);
                        }

                        return _onlinePlaybackTimingCollector;
                    }

                case UserEventTarget.OfflinePlayback:
                    lock (_lock)
                    {
                        if (_offlinePlaybackTimingCollector == null)
                        {
                            _offlinePlaybackTimingCollector = new PlaybackStartTimer(_engine, _clock, target, _player, _musicClient, _deviceDetails);
                        }

                        return _offlinePlaybackTimingCollector;
                    }

                case UserEventTarget.OnlineSkip:
                    lock (_lock)
                    {
                        if (_onlineSkipTimingCollector == null)
                        {
                            _onlineSkipTimingCollector = new PlaybackStartTimer(_engine, _clock, target, _player, _musicClient, _deviceDetails);
                        }

                        return _onlineSkipTimingCollector;
                    }

                case UserEventTarget.OfflineSkip:
                    lock (_lock)
                    {
                        if (_offlineSkipTimingCollector == null)
                        {
                            _offlineSkipTimingCollector = new PlaybackStartTimer(_engine, _clock, target, _player, _musicClient, _deviceDetails);
                        }

                        return _offlineSkipTimingCollector;
                    }

                default:
                    {
                        // Any target other than the four listed raises ArgumentException naming
                        // the target parameter, instead of returning null.
                        throw new ArgumentException(string.Format("Unexpected target passed to TimingCollectorFactory:{0}", target), "target");
                    }
            }
        }
    }
}
