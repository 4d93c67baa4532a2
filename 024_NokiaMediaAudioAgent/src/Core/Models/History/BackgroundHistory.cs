/*
 * Serves as the background agent's history. Recording does not store anything directly: Record
 * raises the Recorded background event, whose payload is converted to and from a JToken for
 * serialisation. Reading is routed by event target. PlayerTrackStart and URL share one
 * MixStrategy, PlayMe uses a PlayMeStrategy, and any other target gets a DefaultStrategy that
 * returns nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Data;
using Nokia.Media.AudioAgent.Core.Models.History.Strategies;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Music.Types;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Serialisation;
using Newtonsoft.Json.Linq;

namespace Nokia.Media.AudioAgent.Core.Models.History
{
    public class BackgroundHistory : IHistory, IBackgroundHistoryEvents
    {
        private readonly IRadioDataRepositoryProvider _dataRepositoryProvider;

        /// <summary>
        /// Maps each event target to the strategy that stores and fetches its events; a target with
        /// no entry falls back in GetStrategy.
        /// </summary>
        protected readonly IDictionary<UserEventTarget, IHistoryStrategy> EventStrategies =
            new Dictionary<UserEventTarget, IHistoryStrategy>();

        public BackgroundHistory(IRadioDataRepositoryProvider dataRepositoryProvider, ISerialiser serialiser,
            IMusicClientLogger logger,
            IMusicAndVideoModel musicAndVideo)
        {
            _dataRepositoryProvider = dataRepositoryProvider;

            // The converters turn each UserEvent into a JToken when raised and rebuild it from the
            // JToken, so the event can pass through the serialiser.
            Recorded = new BackgroundEvent<UserEvent>("HistoryEventRecorded", serialiser,
                @event => @event.ToJToken(),
                jtoken => UserEvent.FromJTokenPrivate(jtoken));

            // A single instance is registered under both targets, so track-start and URL events
            // read from the same mix store.
            var mixStrategy = new MixStrategy(_dataRepositoryProvider, logger, musicAndVideo);

            EventStrategies.Add(UserEventTarget.PlayerTrackStart, mixStrategy);
            EventStrategies.Add(UserEventTarget.URL, mixStrategy);

            EventStrategies.Add(UserEventTarget.PlayMe,
                new PlayMeStrategy(serialiser, musicAndVideo));
        }

        public IBackgroundEvent<UserEvent> Recorded { get; private set; }

        public IEnumerable<UserEvent> Get(UserEventTarget eventType)
        {
            var strategy = GetStrategy(eventType);

            return strategy.Fetch();
        }

        /// <summary>
        /// Only raises the Recorded event; no strategy's Store is called from here.
        /// </summary>
        public async Task Record(UserEvent userEvent)
        {
            Recorded.Raise(userEvent);
        }

        public void Delete(UserEvent userEvent)
        {
            // Not backported
            throw new NotImplementedException("Not implemented in the background for now.");
        }

        /// <summary>
        /// A missing target gets a fresh DefaultStrategy on each call, so Get returns an empty
        /// sequence for it instead of throwing.
        /// </summary>
        private IHistoryStrategy GetStrategy(UserEventTarget target)
        {
            var mainHistoryStrategy = EventStrategies.ContainsKey(target) ? EventStrategies[target] : null;
            if (mainHistoryStrategy == null)
            {
                mainHistoryStrategy = new DefaultStrategy();
            }
            return mainHistoryStrategy;
        }
    }
}
