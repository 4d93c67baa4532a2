using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.MusicClient.Models.Playback;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Sharing;
using Nokia.Music.Private;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;
using System;
using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.Models.Share
{
    /// <summary>
    /// Provides share logic for Mix shares.
    /// </summary>
    public class MixShare : MixShareBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MixShare"/> class.
        /// </summary>
        /// <param name="playlistprovider">The playlist that has the current mix.</param>
        /// <param name="mediaQueueEntry">The track that triggered the share.</param>
        /// <param name="musicClient">A Music Client Factory, for opening/closing a client.</param>
        /// <param name="userId">The user Id of the current account.</param>
        /// <param name="radioStationName">The radio station name.</param>
        /// <param name="evnt">The user event.</param>
        public MixShare(IPlaylistProvider playlistprovider, IMediaQueueEntry mediaQueueEntry, IMusicClientFactory musicClient, IUserId userId, string radioStationName, UserEvent evnt)
            : base(playlistprovider, mediaQueueEntry, musicClient, userId, radioStationName, evnt)
        {
        }

        /// <summary>
        /// Builds Share Link Uri.
        /// </summary>
        /// <returns>Uri of the link.</returns>
        public override async Task<Uri> BuildShareLinkUriAsync()
        {
            // Always true after construction, because the base constructor rejects a null playlist
            // provider.
            if (this.PlaylistProvider != null)
            {
                this.ShareLink = new SharingLinkModel(MusicClientFactory.Create());

                SeedCollection seeds;
                // Seeds depend on the mix type. An artist mix passes its own seeds, an editorial
                // mix passes its mix id, and PlayMe or any other type passes the sharing user's
                // id.
                switch (this.PlaylistProvider.Mix.Type())
                {
                    case MusicSourceType.ArtistTrackRadio:
                        seeds = this.PlaylistProvider.Mix.Seeds;
                        break;
                    case MusicSourceType.Editorial:
                        seeds = new SeedCollection(new[] { Seed.FromMixId(this.PlaylistProvider.Mix.Id) });
                        break;
                    case MusicSourceType.PlayMe:
                    default:
                        seeds = new SeedCollection(new[] { Seed.FromUserId(this.UserId.Id) });
                        break;
                }

                // Get the shareable Uri via Nokia Music Service.
                Uri shareUri = await this.ShareLink.GetSharingLinkUrlAsync(this.UserId.Id, seeds, this.EntityId);
                // Records the link id before returning, so the event is tagged whichever body
                // asked for the link.
                UpdateUserEventWithLinkId(shareUri);
                return shareUri;
            }

            return null;
        }
    }
}
