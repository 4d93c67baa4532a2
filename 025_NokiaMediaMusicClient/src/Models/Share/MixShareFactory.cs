using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Account;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Media.MusicClient.Models.Playback;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private;
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.Models.Share
{
    /// <summary>
    /// A factory for creating the correct ISharable share type.
    /// </summary>
    public class MixShareFactory : IMixShareFactory
    {
        public MixShareFactory() { }

        /// <summary>
        /// Gets or sets the feature injection.
        /// </summary>
        /// <value>
        /// The feature injection.
        /// </value>
        [Inject]
        public IFeatureInjection FeatureInjection { private get; set; }

        /// <summary>
        /// Gets or sets the music client factory.
        /// </summary>
        /// <value>
        /// The music client factory.
        /// </value>
        [Inject]
        public IMusicClientFactory MusicClientFactory { private get; set; }

        /// <summary>
        /// Gets or sets the data repository.
        /// </summary>
        /// <value>
        /// The music data repository.
        /// </value>
        [Inject]
        public IRadioDataRepository DataRepository { private get; set; }

        /// <summary>
        /// Generates an ISharable entity that is correct for the stationId and the mediaQueue entry.
        /// </summary>
        /// <param name="playlist">The playlist in question.</param>
        /// <param name="currentTrack">The track that was targeted for sharing.</param>
        /// <param name="radioStationName">The radio station name.</param>
        /// <param name="territory">The territory.</param>
        /// <param name="userEvent">The user event.</param>
        /// <returns>An object useful for sharing.</returns>
        public ISharable GetLink(IPlaylistProvider playlist, IMediaQueueEntry currentTrack, string radioStationName, string territory, UserEvent userEvent)
        {
            // Without a signed-in account there is no user id, so nothing can be shared.
            if (FeatureInjection.AccountInstance != null)
            {
                // Radio playlists are checked first and go to the legacy share, which works from
                // stored station data.
                RadioPlaylistProvider radioPlaylist = playlist as RadioPlaylistProvider;
                if (radioPlaylist != null)
                {
                    // If the user is viewing a published preview, we don't want to allow them to share it.
                    if (radioPlaylist.StationProvider is Nokia.Media.AudioAgent.Core.Models.PreviewStationProvider)
                    {
                        // Published previews must not be shared.
                        return null;
                    }

                    // Any Music Station
                    return new LegacyMixShare(radioPlaylist, currentTrack, this.MusicClientFactory, new User(FeatureInjection.AccountInstance.Id), radioStationName, userEvent, this.DataRepository);
                }
                else if (playlist is LocalPlaylistProvider)
                {
                    // The Daily Mix (previously known as a Local Station)
                    return null;
                }
                else
                {
                    // Editorial Mix, Play Me, Artist on Mix
                    return new MixShare(playlist, currentTrack, MusicClientFactory, new User(FeatureInjection.AccountInstance.Id), radioStationName, userEvent);
                }
            }

            // Reached only when there is no account. Callers must handle null from every branch.
            return null;
        }
    }
}
