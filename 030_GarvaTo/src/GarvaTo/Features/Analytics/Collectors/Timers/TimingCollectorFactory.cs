/*
 * Hands out one shared PlaybackStartTimer for each playback target (online and offline playback,
 * online and offline skips, and four playlist targets), creating it on first request and returning
 * that same instance afterwards. Creation runs under the base class's Lock, and the timers live in
 * static storage, so all factory instances share them. Each timer is built from the base's Engine,
 * Clock and DeviceDetails plus the player given through Player, so that setter has to run before a
 * playback timer is first requested. Any other target is passed on to the base GetCollector.
 */
using System.Threading;
using GarvaTo.Features.Player;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Types;

namespace GarvaTo.Features.Analytics.Collectors.Timers
{
    public class TimingCollectorFactory : BackgroundTimingCollectorFactory, ITimingCollectorFactory, IBacgkroundTimingCollectionFactory
    {
        /// <summary>
        /// Read only when a timer is created, so setting Player later does not change timers that
        /// already exist.
        /// </summary>
        private IPlayer _player;
        /// <summary>
        /// These fields are static, so the first factory instance to request a target decides which
        /// engine, clock, player and device details that timer keeps for every later caller.
        /// </summary>
        private static PlaybackStartTimer _onlinePlaybackTimingCollector;
        private static PlaybackStartTimer _offlinePlaybackTimingCollector;
        private static PlaybackStartTimer _offlineSkipTimingCollector;
        private static PlaybackStartTimer _onlineSkipTimingCollector;
        /// <summary>
        /// The dictionary is not synchronized itself; each lookup and insert below happens inside
        /// lock (Lock).
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<UserEventTarget, PlaybackStartTimer> _playlistTimingCollectors = new System.Collections.Generic.Dictionary<UserEventTarget, PlaybackStartTimer>();

        public TimingCollectorFactory(IAnalyticsEngine engine, IClock clock, ClientSpecific.IDeviceDetails deviceDetails)
            : base(engine, clock, deviceDetails)
        {
        }

        public IPlayer Player
        {
            // Write-only; a timer created before this is set receives whatever _player holds at
            // that moment, null if it was never set.
            set { _player = value; }
        }

        public override ITimingAnalyticsCollector GetCollector(UserEventTarget target)
        {
            switch (target)
            {
                case UserEventTarget.OnlinePlayback:
                    // The null check and the creation share one lock, so two threads asking at
                    // once get a single timer instead of each making their own.
                    lock (Lock)
                    {
                        if (_onlinePlaybackTimingCollector == null)
                        {
                            _onlinePlaybackTimingCollector = new PlaybackStartTimer(Engine, Clock, target, _player, DeviceDetails);
                        }
                        return _onlinePlaybackTimingCollector;
                    }
                case UserEventTarget.OfflinePlayback:
                    lock (Lock)
                    {
                        if (_offlinePlaybackTimingCollector == null)
                        {
                            _offlinePlaybackTimingCollector = new PlaybackStartTimer(Engine, Clock, target, _player, DeviceDetails);
                        }
                        return _offlinePlaybackTimingCollector;
                    }
                case UserEventTarget.OnlinePlayerSkip:
                    lock (Lock)
                    {
                        if (_onlineSkipTimingCollector == null)
                        {
                            _onlineSkipTimingCollector = new PlaybackStartTimer(Engine, Clock, target, _player, DeviceDetails);
                        }
                        return _onlineSkipTimingCollector;
                    }
                case UserEventTarget.OfflinePlayerSkip:
                    lock (Lock)
                    {
                        if (_offlineSkipTimingCollector == null)
                        {
                            _offlineSkipTimingCollector = new PlaybackStartTimer(Engine, Clock, target, _player, DeviceDetails);
                        }
                        return _offlineSkipTimingCollector;
                    }
                case UserEventTarget.PlaylistMixStreaming:
                case UserEventTarget.PlaylistMixOffline:
                case UserEventTarget.PlaylistFullTrack:
                case UserEventTarget.PlaylistInternalSong:
                    // The playlist timers (a mix started, a track of it played through or skipped),
                    // one per target, shared like the timers above.
                    lock (Lock)
                    {
                        PlaybackStartTimer timer;
                        if (!_playlistTimingCollectors.TryGetValue(target, out timer))
                        {
                            timer = new PlaybackStartTimer(Engine, Clock, target, _player, DeviceDetails);
                            _playlistTimingCollectors[target] = timer;
                        }

                        return timer;
                    }
            }

            // Reached only for targets not handled above; this class caches nothing for them.
            return base.GetCollector(target);
        }
    }
}
