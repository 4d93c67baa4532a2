/*
 * Hands out track-start timing collectors, creating one TrackStartTimer per supported target on
 * first request and returning that same instance afterwards. The online and offline player targets
 * each have a dedicated field, while the streaming and playlist targets share a dictionary keyed
 * by target. All creation happens under one lock, so concurrent first requests for a target end up
 * with a single instance. Subclasses can override GetCollector and reach the dependencies and lock
 * through the protected properties.
 */
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Analytics.Collectors.Timers;
using GarvaTo.Features.ClientSpecific;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Types;
using System;

namespace GarvaTo.Features
{
    public class BackgroundTimingCollectorFactory : IBacgkroundTimingCollectionFactory
    {
        private readonly IAnalyticsEngine _engine;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IClock _clock;
        /// <summary>
        /// Guards lazy creation of every cached collector; exposed to subclasses as Lock so an
        /// override can share it.
        /// </summary>
        private readonly object _lock = new object();

        private ITimingAnalyticsCollector _onlineTrackTimingCollector;
        private ITimingAnalyticsCollector _offlineTrackTimingCollector;
        private readonly System.Collections.Generic.Dictionary<UserEventTarget, ITimingAnalyticsCollector> _trackTimingCollectors = new System.Collections.Generic.Dictionary<UserEventTarget, ITimingAnalyticsCollector>();

        protected IAnalyticsEngine Engine { get { return _engine; } }
        protected IDeviceDetails DeviceDetails { get { return _deviceDetails; } }
        protected IClock Clock { get { return _clock; } }
        protected object Lock { get { return _lock; } }
        

        public BackgroundTimingCollectorFactory(IAnalyticsEngine engine, IClock clock, IDeviceDetails deviceDetails)
        {
            _engine = engine;
            _clock = clock;
            _deviceDetails = deviceDetails;
        }

        /// <summary>
        /// Example: two calls with PlayerTrackStart return the same timer, while a call with
        /// PlayerTrackStartOffline returns a different one.
        /// </summary>
        public virtual ITimingAnalyticsCollector GetCollector(UserEventTarget target)
        {
            switch (target)
            {
                case UserEventTarget.PlayerTrackStart:
                    lock (Lock)
                    {
                        if (_onlineTrackTimingCollector == null)
                        {
                            _onlineTrackTimingCollector = new TrackStartTimer(Engine, Clock, target, DeviceDetails);
                        }
                    }
                    // The field is assigned only while it is null, so once set it never changes
                    // and can be returned outside the lock.
                    return _onlineTrackTimingCollector;
                case UserEventTarget.PlayerTrackStartOffline:
                    lock (Lock)
                    {
                        if (_offlineTrackTimingCollector == null)
                        {
                            _offlineTrackTimingCollector = new TrackStartTimer(Engine, Clock, target, DeviceDetails);
                        }
                    }
                    return _offlineTrackTimingCollector;
                case UserEventTarget.StreamingTrack:
                case UserEventTarget.PlaylistTrack:
                    // The track timers the player process uses (a streamed or a playlist track
                    // started), one per target.
                    lock (Lock)
                    {
                        ITimingAnalyticsCollector timer;
                        if (!_trackTimingCollectors.TryGetValue(target, out timer))
                        {
                            timer = new TrackStartTimer(Engine, Clock, target, DeviceDetails);
                            _trackTimingCollectors[target] = timer;
                        }

                        return timer;
                    }
                default:
                    // Only the track-start targets are supported; any other target throws.
                    throw new ArgumentException(string.Format("Unexpected target passed to TimingCollectorFactory:{0}", target), "target");
            }
        }
    }
}
