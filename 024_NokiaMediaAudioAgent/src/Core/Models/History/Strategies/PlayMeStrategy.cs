/*
 * Keeps at most one PlayMe event, stored as a JSON string under a single serialiser key. Store
 * overwrites that key and records a recent play. Fetch yields zero or one event, and Delete
 * removes the key whatever event is passed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Nokia.Music;
using Nokia.Music.Types;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.AudioAgent.Core.Models.History.Strategies
{
    public class PlayMeStrategy : IHistoryStrategy
    {
        /// <summary>
        /// The single serialiser key that holds the latest PlayMe event.
        /// </summary>
        private const string HistoryItemPath = @"PlayMeHistoryItem";

        private readonly ISerialiser _serialiser;
        private readonly IMusicAndVideoModel _musicAndVideo;

        public PlayMeStrategy(ISerialiser serialiser, IMusicAndVideoModel musicAndVideo)
        {
            _serialiser = serialiser;
            _musicAndVideo = musicAndVideo;
        }

        /// <summary>
        /// The argument is not inspected; the only stored event is removed.
        /// </summary>
        public void Delete(UserEvent userEvent)
        {
            _serialiser.Destroy(HistoryItemPath);
        }

        /// <summary>
        /// A missing or empty stored string yields an empty sequence; otherwise the JSON is parsed
        /// back into one UserEvent.
        /// </summary>
        public IEnumerable<UserEvent> Fetch()
        {
            var userEventJson = _serialiser.Deserialize<string>(HistoryItemPath);

            if (!string.IsNullOrEmpty(userEventJson))
            {
                return new[] { UserEvent.FromJTokenPrivate(JObject.Parse(userEventJson)) };
            }

            return Enumerable.Empty<UserEvent>();
        }

        /// <summary>
        /// Each store replaces the previous event, so only the newest PlayMe event survives.
        /// </summary>
        public async Task Store(UserEvent userEvent)
        {
            _serialiser.Serialise(HistoryItemPath, userEvent.ToJToken().ToString());
            _musicAndVideo.WriteRecentPlay(userEvent.Mix);
        }

        /// <summary>
        /// Every PlayMe event is accepted.
        /// </summary>
        public System.Tuple<bool, string> Validate(UserEvent userEvent)
        {
            return new System.Tuple<bool, string>(true, string.Empty);
        }
    }
}
