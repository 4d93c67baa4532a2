/*
 * Keeps a history of user events by handing each event to a strategy chosen by its
 * UserEventTarget. The constructor fills EventStrategies: Mix and PlaylistTrack share one
 * MixStrategy, and Track and PlayMe each get their own strategy. It then subscribes to background
 * recorded events so that they also pass through Record. Record has the strategy validate an event
 * before storing it, and Get and Delete use the same lookup to fetch or remove events. A target
 * with no entry falls back to a DefaultStrategy, and Dispose ends the background subscription.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Media.AudioAgent.Core.Models.History;
using Nokia.Media.AudioAgent.Core.Models.History.Strategies;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Music.Types;
using Nokia.Utilities.Serialisation;
using Microsoft.Phone.Reactive;

namespace Nokia.Media.MusicClient.Models.History
{
    public class History : IHistory, IDisposable
    {
        /// <summary>
        /// Kept only so that Dispose can stop background events from reaching Record.
        /// </summary>
        private readonly IDisposable _backgroundSubscription;

        /// <summary>
        /// Protected, so derived classes can read or change the mapping that GetStrategy consults
        /// on every call.
        /// </summary>
        protected readonly IDictionary<UserEventTarget, IHistoryStrategy> EventStrategies =
            new Dictionary<UserEventTarget, IHistoryStrategy>();

        public History(
            IRadioDataRepositoryProvider dataRepositoryProvider,
            IBackgroundHistoryEvents backgroundEvents,
            IFeatureInjection featureInjection,
            ISerialiser serialiser,
            IPrivacySettings privacySettings,
            IMusicClientLogger musicLogger, 
            IMusicAndVideoModel musicAndVideos)
        {
            // This one instance serves both Mix and PlaylistTrack, so any state it keeps is shared
            // by the two targets.
            var dataStrategies = new MixStrategy(dataRepositoryProvider, musicLogger,musicAndVideos);

            EventStrategies.Add(UserEventTarget.Mix, dataStrategies);

            EventStrategies.Add(UserEventTarget.PlaylistTrack, dataStrategies);

            EventStrategies.Add(
                UserEventTarget.Track,
                new TrackHistoryStrategy(dataRepositoryProvider, featureInjection, privacySettings));

            EventStrategies.Add(
                UserEventTarget.PlayMe,
                new PlayMeStrategy(serialiser, musicAndVideos));

            _backgroundSubscription = backgroundEvents.Recorded.Subscribe(eve => Record(eve));
        }

        public void Delete(UserEvent userEvent)
        {
            var strategy = GetStrategy(userEvent.Target);

            strategy.Delete(userEvent);
        }

        public void Dispose()
        {
            if (_backgroundSubscription != null)
            {
                _backgroundSubscription.Dispose();
            }
        }

        public IEnumerable<UserEvent> Get(UserEventTarget eventType)
        {
            var strategy = GetStrategy(eventType);

            return strategy.Fetch();
        }

        /// <summary>
        /// Validation and storage go to the same strategy. An invalid event throws an
        /// ArgumentException that carries the strategy's message, and because the method is async,
        /// that exception is delivered through the returned Task.
        /// </summary>
        public async Task Record(UserEvent userEvent)
        {
            var validation = Validate(userEvent);

            if (!validation.Item1)
            {
                throw new ArgumentException(validation.Item2);
            }

            await Store(userEvent);
        }

        private IHistoryStrategy GetStrategy(UserEventTarget target)
        {
            // ContainsKey avoids a KeyNotFoundException. A target that is absent, or mapped to
            // null, gets a new DefaultStrategy on each call, so nothing is kept between calls for
            // such targets.
            var strategy = EventStrategies.ContainsKey(target) ? EventStrategies[target] : null;

            if (strategy == null)
            {
                strategy = new DefaultStrategy();
            }

            return strategy;
        }

        private async Task Store(UserEvent userEvent)
        {
            var strategy = GetStrategy(userEvent.Target);

            await strategy.Store(userEvent);
        }

        /// <summary>
        /// Item1 tells whether the event is valid, and Item2 holds the message Record uses when it
        /// is not.
        /// </summary>
        private Tuple<bool, string> Validate(UserEvent userEvent)
        {
            var strategy = GetStrategy(userEvent.Target);

            return strategy.Validate(userEvent);
        }
    }
}
