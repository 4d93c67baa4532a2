/*
 * Loads mix groups, the mixes in one group, and an artist's mixes view, all asynchronously. The
 * using alias inside the namespace makes Mix mean the type in Nokia.Music.Types.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Private.Views;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Radio.Groups
{
    using Mix = Nokia.Music.Types.Mix;
    internal interface IRadioStationRequestCache
    {
        Task<IList<MixGroup>> LoadRadioStationsGroups();

        Task<IList<Mix>> LoadRadioStationList(MixGroup mixGroup);

        Task<ArtistsView> GetArtistMixesView(string artistName, string artistId);
    }
}
