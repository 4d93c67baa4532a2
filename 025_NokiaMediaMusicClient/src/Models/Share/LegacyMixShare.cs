using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.MusicClient.Models.Playback;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Sharing;
using Nokia.Music.Private;
using Nokia.Music.Types;
using System.Linq;
using System.Threading.Tasks;
using System;

namespace Nokia.Media.MusicClient.Models.Share
{
    /// <summary>
    /// Provides share logic for the Legacy Mix
    /// </summary>
    /// <remarks>
    /// The legacy mix differs from a real Mix because it doesn't have an Id, and so cannot be shared.
    /// The decision was made to share the needed seeds directly - Artists only.
    /// </remarks>
    public sealed class LegacyMixShare : MixShareBase
    {
        private readonly IRadioDataRepository _radioDataRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="LegacyMixShare"/> class.
        /// </summary>
        /// <param name="playlistprovider">The playlist that has the current mix.</param>
        /// <param name="mediaQueueEntry">The track that triggered the share.</param>
        /// <param name="musicClient">A Music Client Factory, for opening/closing a client.</param>
        /// <param name="userId">The user Id of the current account.</param>
        /// <param name="radioStationName">The radio station name.</param>
        /// <param name="evnt">The user event.</param>
        /// <param name="radioDataRepository">The radio database for fetching radio station data.</param>
        public LegacyMixShare(RadioPlaylistProvider playlistprovider, IMediaQueueEntry mediaQueueEntry, IMusicClientFactory musicClient, IUserId userId, string radioStationName, UserEvent evnt, IRadioDataRepository radioDataRepository)
            : base(playlistprovider, mediaQueueEntry, musicClient, userId, radioStationName, evnt)
        {
            // May be null; it is dereferenced only when the seeds are built.
            _radioDataRepository = radioDataRepository;
        }

        /// <summary>
        /// Builds Share Link Uri.
        /// </summary>
        /// <returns>Uri of the link.</returns>
        public override async Task<Uri> BuildShareLinkUriAsync()
        {
            // A new model is made on each call, so ResponseInfo always reflects the latest
            // request.
            this.ShareLink = new SharingLinkModel(MusicClientFactory.Create());

            var seeds = DetermineSeeds();
            var shareUri = await this.ShareLink.GetSharingLinkUrlAsync(this.UserId.Id, seeds, this.EntityId);
            UpdateUserEventWithLinkId(shareUri);
            return shareUri;
        }

        /// <summary>
        /// Fetches the current legacy mix seeds from the service.
        /// </summary>
        /// <remarks>
        /// ALL legacy mix seeds must be used because the target destination has no other way to deseed a Mix for the receiving user.
        /// Also note that the seeds should /really/ be for all Artists.
        /// </remarks>
        /// <returns>The seeds for the current mix.</returns>
        private SeedCollection DetermineSeeds()
        {
            SeedCollection seedCollection = null;
            // The station id from the playlist is the key for every repository lookup below.
            IRadioStationData radio = this._radioDataRepository != null ? this._radioDataRepository.FetchRadioStation(this.PlaylistProvider.StationId) : null;
            
            if (radio == null)
            {
                // An unknown station falls back to treating its station id as a mix id.
                seedCollection = new SeedCollection(new[] { Seed.FromMixId(PlaylistProvider.StationId) });
            }
            else
            {
                switch (radio.RadioType)
                {
                    case RadioProviderType.Mix:
                        IGarvaToRequestData mixData = this._radioDataRepository.FetchGarvaToRequestData(this.PlaylistProvider.StationId);
                        // If no mix data is found, seedCollection stays null and the link request
                        // receives null seeds.
                        if (mixData != null)
                        {
                            seedCollection = new SeedCollection(new[] { Seed.FromMixId(mixData.RadioStationApiId) });
                        }

                        break;

                    case RadioProviderType.Artist:
                        IArtistRadioRequestData artistData = this._radioDataRepository.FetchArtistRadioRequestData(this.PlaylistProvider.StationId);
                        if (artistData != null)
                        {
                            // Every artist on the station becomes a seed, because the receiver can
                            // only rebuild the mix from all of them.
                            seedCollection = new SeedCollection(artistData.Artists.Select(x => Seed.FromArtistName(x.ArtistName)).ToArray());
                        }

                        break;

                    case RadioProviderType.PlayMe:
                    case RadioProviderType.Track:
                        // These types share with an empty seed set rather than with null.
                        seedCollection = new SeedCollection(new Seed[] { });
                        break;
                    default:
                        // Any other radio type uses the same station id fallback as a missing
                        // station.
                        seedCollection = new SeedCollection(new[] { Seed.FromMixId(PlaylistProvider.StationId) });
                        break;
                }
            }

            return seedCollection;
        }
    }
}
