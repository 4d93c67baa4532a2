/*
 * Keeps mix history in the radio data repository as MixEventData entries, each pairing a UserEvent
 * with a Time. A mix is identified by comparing the event's Mix with each stored mix through
 * PrivateEquals. Store therefore either adds a new entry or refreshes the timestamp of the
 * matching one. Fetch returns events newest first, and Delete removes the matching entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Data;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Music;
using Nokia.Music.Types;

namespace Nokia.Media.AudioAgent.Core.Models.History.Strategies
{
    public class MixStrategy : IHistoryStrategy
    {
        private readonly IRadioDataRepositoryProvider _dataRepositoryProvider;
        private readonly IMusicClientLogger _musicLogger;
        private readonly IMusicAndVideoModel _musicAndVideo;

        public MixStrategy(IRadioDataRepositoryProvider dataRepositoryProvider, IMusicClientLogger musicLogger,
            IMusicAndVideoModel musicAndVideo)
        {
            _dataRepositoryProvider = dataRepositoryProvider;
            _musicLogger = musicLogger;
            _musicAndVideo = musicAndVideo;
        }

        /// <summary>
        /// Ordering is by the entry's Time, which Store sets to now whenever a mix is played again,
        /// so the first item is the most recently played mix.
        /// </summary>
        public IEnumerable<UserEvent> Fetch()
        {
            return _dataRepositoryProvider.Value.FetchMixes().OrderByDescending(e => e.Time)
                .Select(e => e.Event);
        }

        public void Delete(UserEvent userEvent)
        {
            // A mix is required because matching compares mixes; when no stored entry matches,
            // nothing is deleted and no error is raised.
            if (userEvent.Mix == null)
            {
                throw new InvalidOperationException("Attempting to delete a mix event with no mix.");
            }
            var existing = FindMatchingMix(userEvent);
            if (existing != null)
            {
                _dataRepositoryProvider.Value.Delete(existing);
            }
        }

        /// <summary>
        /// Repeating a mix does not add a duplicate: an existing match only gets a new timestamp.
        /// Both the new-entry and repeat paths then record a recent play for the mix.
        /// </summary>
        public async Task Store(UserEvent userEvent)
        {
            var existing = FindMatchingMix(userEvent);
            if (existing == null)
            {
                // The repository add runs on the thread pool and is awaited, so the acquired-item
                // write follows it.
                await Task.Run(() => _dataRepositoryProvider.Value.AddMix(userEvent));
                // Not backported
                _musicAndVideo.WriteAcquiredItem(userEvent.Mix);
            }
            else
            {
                var overridenEvent = existing.Event;
                // The chained assignment gives the entry Time and the event DateTime the same
                // UtcNow value. The event is then assigned back so Update persists the changed
                // timestamp.
                existing.Time = overridenEvent.DateTime = DateTime.UtcNow;
                existing.Event = overridenEvent;
                _dataRepositoryProvider.Value.Update(existing);
            }
            // Not backported
            _musicAndVideo.WriteRecentPlay(userEvent.Mix);
        }

        /// <summary>
        /// Scans every stored mix and returns the first whose Mix equals the given one by
        /// PrivateEquals, or null when there is none.
        /// </summary>
        private MixEventData FindMatchingMix(UserEvent userEvent)
        {
            var existing =
                _dataRepositoryProvider.Value.FetchMixes()
                    .FirstOrDefault(m => m.Event.Mix.PrivateEquals(userEvent.Mix));
            return existing;
        }

        public Tuple<bool, string> Validate(UserEvent userEvent)
        {
            if (userEvent.Mix == null)
            {
                return new Tuple<bool, string>(false, "Mix events need a mix element present.");
            }

            // A present mix is the only requirement; the result is (true, empty message).
            return new Tuple<bool, string>(true, string.Empty);
        }
    }
}
