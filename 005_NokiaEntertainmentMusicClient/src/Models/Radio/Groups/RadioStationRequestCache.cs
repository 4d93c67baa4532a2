/*
 * Wraps a music client so that unsuccessful responses come back as null. Station lists are
 * remembered per mix group id after a successful fetch, so repeat calls for that group skip the
 * client. Mix groups are fetched on each call. The injected client must be set before any method
 * runs.
 */
namespace Nokia.Entertainment.Music.Client.Models.Radio.Groups
{
    using Nokia.Music;
    using Nokia.Music.Types;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Nokia.Music.Private.Views;

    internal sealed class RadioStationRequestCache : IRadioStationRequestCache
    {
        private readonly IDictionary<string, ArtistsView> _getArtistMixesViewCache;
        /// <summary>
        /// Keyed by mix group id, and holds only lists from successful responses.
        /// </summary>
        private readonly IDictionary<string, IList<Mix>> _loadRadioStationsCache;

        public RadioStationRequestCache()
        {
            _getArtistMixesViewCache = new Dictionary<string, ArtistsView>();
            _loadRadioStationsCache = new Dictionary<string, IList<Mix>>();
        }

        [Inject]
        public IMusicClient MusicClient { private get; set; }

        public async Task<IList<MixGroup>> LoadRadioStationsGroups()
        {
            var mixGroupsResponse = await MusicClient.GetMixGroupsAsync();
            return mixGroupsResponse.Succeeded ? mixGroupsResponse.Result : null;
        }

        public async Task<ArtistsView> GetArtistMixesView(string artistName, string artistIdString)
        {
            // The null check is needed because Dictionary.ContainsKey throws on a null key.
            if (artistName != null && _getArtistMixesViewCache.ContainsKey(artistName))
            {
                return _getArtistMixesViewCache[artistName];
            }

            // Builds the query from whichever inputs are usable: "42" sets Id to 42, while "abc"
            // or a blank string leaves Id at its default.
            ArtistsView artistIdView = new ArtistsView();
            int artistId;
            if (!string.IsNullOrWhiteSpace(artistIdString) && int.TryParse(artistIdString, out artistId))
            {
                artistIdView.Id = artistId;
            }

            if (!string.IsNullOrWhiteSpace(artistName))
            {
                artistIdView.Name = artistName;
            }

            Response<ArtistsView> artistsViewByNameResp = await MusicClient.GetViewAsync<ArtistsView>(artistIdView);
            return artistsViewByNameResp.Succeeded ? artistsViewByNameResp.Result : null;
        }

        public async Task<IList<Mix>> LoadRadioStationList(MixGroup mixGroup)
        {
            if (mixGroup == null)
            {
                throw new ArgumentNullException("mixGroup");
            }

            // A null Id makes ContainsKey throw ArgumentNullException.
            if (_loadRadioStationsCache.ContainsKey(mixGroup.Id))
            {
                return _loadRadioStationsCache[mixGroup.Id];
            }

            IList<Mix> radioStationList = null;
            var mixesResponse = await MusicClient.GetMixesAsync(mixGroup);
            // Failures are not stored, so a later call for the same group asks the client again.
            if (mixesResponse.Succeeded)
            {
                radioStationList = mixesResponse.Result;
                _loadRadioStationsCache[mixGroup.Id] = radioStationList;
            }

            return radioStationList;
        }
    }
}
