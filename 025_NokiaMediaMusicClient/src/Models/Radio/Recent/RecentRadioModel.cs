namespace Nokia.Media.MusicClient.Models.Radio.Recent
{
    using System.Collections.Generic;
    using Nokia.Music.Features.Extensions;
    using System.Linq;
    using Nokia.Media.AudioAgent.Core.Extensions;
    using Nokia.Media.AudioAgent.Core.Models.History;
    using Nokia.Media.MusicClient.Models.History;
    using Nokia.Media.MusicClient.Models.Radio.Offline;
    using Nokia.Media.MusicClient.Translations;
    using Nokia.Music.Types;

    /// <summary>
    /// Recent radio model implementation.
    /// </summary>
    public sealed class RecentRadioModel : IRecentRadioModel
    {
        /// <summary>
        /// The radio history.
        /// </summary>
        private readonly IHistory _history;

        /// <summary>
        /// Offline radio query.
        /// </summary>
        private readonly IOfflineRadio _offlineRadio;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecentRadioModel"/> class.
        /// </summary>
        /// <param name="offlineRadio">The offline radio.</param>
        /// <param name="history">The history.</param>
        public RecentRadioModel(IOfflineRadio offlineRadio, IHistory history)
        {
            this._offlineRadio = offlineRadio;
            this._history = history;
        }

        /// <summary>
        /// Gets the recent radio stations.
        /// </summary>
        /// <param name="maxStationsToLoad">The maximum number of stations to load.</param>
        /// <returns>Returns the recent radio station list.</returns>
        public IList<Mix> LoadRecentRadioStations(int maxStationsToLoad)
        {
            // Always returns a list, and the list is empty when no history matches.
            IList<Mix> recentStations = new List<Mix>();
            IEnumerable<UserEvent> userEvents =
                this._history.Get(UserEventTarget.Mix).Distinct(new MixComparer(this._offlineRadio)).Where(evnt => evnt.Mix.Name != Resource.PreviewRadioStationName).Take(maxStationsToLoad);

            if (userEvents.AnySafe())
            {
                recentStations = userEvents.Select(eve => eve.Mix).ToList();
            }

            return recentStations;
        }
    }
}
