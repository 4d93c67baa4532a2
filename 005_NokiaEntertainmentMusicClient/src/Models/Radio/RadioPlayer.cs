#define LOGGING_ENABLED
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.FTU;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.Models.Radio.Create;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Music;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Player;
using IPlayer = Nokia.Entertainment.Music.Client.Models.Player.IPlayer;
using Nokia.Music.Features.Navigation;
using Nokia.Music.Private.Types;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Radio
{
    /// <summary>
    /// Provides functionality for listening to radio stations.
    /// </summary>
    [SuppressMessage("ObjectGraphCorrectness", "IDE0034:Instance created with injection is never used", Justification = "Object graph")]
    [SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1012:OpeningBracesMustBeSpacedCorrectly", Justification = "YODA rule")]
    [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1101:PrefixLocalCallsWithThis", Justification = "YODA")]
    [SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1503:Braces must not be omitted", Justification = "YODA rule")]
    [SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1513:Closing brace must be followed by blank line", Justification = "YODA rule")]
    [SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1516:Elements must be separated by blank line", Justification = "YODA rule")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1633:File must have header", Justification = "YODA rule")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1642:Constructor summary documentation must begin with standard text 'Initializes a new instance of the ...", Justification = "YODA")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1602:EnumerationItemsMustBeDocumented", Justification = "YODA rule")]
    internal sealed class RadioPlayer : IRadioPlayer
    {
        /// <summary>
        /// Gets or sets the analytics.
        /// </summary>
        [Inject]
        public IMusicAnalytics Analytics { private get; set; }

        /// <summary>
        /// Gets or sets the first time use.
        /// </summary>
        [Inject]
        public IFirstTimeUse FirstTimeUse { get; set; }

        /// <summary>
        /// Gets or sets the playlist provider factory for creating playlist providers for different radio types.
        /// </summary>
        [Inject]
        public ITabletPlaylistProviderFactory PlaylistProviderFactory { get; set; }

        /// <summary>
        /// Gets or sets ApplicationProgress.
        /// </summary>
        [Inject]
        public IApplicationProgress ApplicationProgress { get; set; }

        /// <summary>
        /// Gets or sets MessageDialog.
        /// </summary>
        [Inject]
        public IMessageDialog MessageDialog { get; set; }

        /// <summary>
        /// Gets or sets Dispatch.
        /// </summary>
        [Inject]
        public IDispatcher Dispatch { get; set; }

        /// <summary>
        /// Gets or sets Navigation.
        /// </summary>
        [Inject]
        public INavigation Navigation { get; set; }

        /// <summary>
        /// Gets or sets Player.
        /// </summary>
        [Inject]
        public IPlayer Player { get; set; }

        /// <summary>
        /// Gets or sets the Account.
        /// </summary>
        [Inject]
        public IAccount Account { private get; set; }

        /// <summary>
        /// Gets or sets the toast notification.
        /// </summary>
        [Inject]
        public IToastNotification ToastNotification { private get; set; }

        /// <summary>
        /// Starts playing for given station.
        /// </summary>
        /// <param name="station">Radio station.</param>
        /// <param name="source">The source of this playback.</param>
        public async Task<bool> PlayRadioStation(RadioStation station, RadioPlaySource source)
        {
            // The progress token is disposed on every exit path, including the early returns and
            // any exception from the awaited calls.
            using (var token = this.ApplicationProgress.Begin("PlayRadioStation"))
            {
                // A null station returns false instead of throwing, so a repeated or stray command
                // is ignored quietly.
                if (station == null)
                {
                    Logger.Debug(this, "Rampant clicking?");
                    return false;
                }

                Logger.Debug(this, "OnStationSelectedCommand:Play Station:" + station.Id);

                // Only stations whose offline status is Complete or None can be played. Any other
                // status returns false before the account is checked.
                OfflineStationStatus status = station.OfflineStatus;
                if (status != OfflineStationStatus.Complete && status != OfflineStationStatus.None)
                {
                    Logger.Debug(this, "Station with status {0} is not playable", status);
                    return false;
                }

                // Ensure account is on portal
                if (!await this.Account.ToStateAsync(AccountStateRequirement.IsOnPortal))
                {
                    // If the account cannot reach the portal state, nothing is logged and playback
                    // does not start.
                    return false;
                }

                // Get started with a radio station playlist
                IPlaylistProvider playlistProvider = this.PlaylistProviderFactory.BuildPlaylistProvider(station);

                return await StartAsync(playlistProvider, source);
            }
        }

        /// <summary>
        /// PlayGarvaToStationById
        /// </summary>
        /// <param name="id">mix id</param>
        /// <param name="source">The source of playback.</param>
        /// <returns>Task completion</returns>
        public async Task<bool> PlayGarvaToStationById(string id, RadioPlaySource source)
        {
            using (var token = this.ApplicationProgress.Begin("PlayGarvaToStationById"))
            {
                // The mix id is wrapped as a single seed. This path does not check the account
                // state before it builds the provider.
                SeedCollection seeds = new SeedCollection(new[] { Seed.FromMixId(id) });
                IPlaylistProvider playlistProvider = await this.PlaylistProviderFactory.BuildPlaylistProviderAsync(seeds, true, source);
                return await this.StartAsync(playlistProvider, source);
            }
        }

        /// <summary>
        /// The play create radio station.
        /// </summary>
        /// <param name="artists">
        /// The artists.
        /// </param>
        /// <param name="source">The radio play source.</param>
        /// <returns>
        /// Play create station.
        /// </returns>
        public async Task<bool> PlayCreateRadioStation(IList<ICreateArtist> artists, RadioPlaySource source)
        {
            using (var token = this.ApplicationProgress.Begin("PlayCreateRadioStation"))
            {
                // Ensure account is on portal
                if (!await this.Account.ToStateAsync(AccountStateRequirement.IsOnPortal))
                {
                    return false;
                }

                // Get started with a radio station playlist
                var seedCollection = new SeedCollection(artists.Select(x => x.Name).Select(Seed.FromArtistName).ToArray());

                // Every artist name becomes one seed, in list order. The list must have at least
                // one entry, because the toast step reads the first element.
                IPlaylistProvider playlistProvider = await this.PlaylistProviderFactory.BuildPlaylistProviderAsync(seedCollection, true, source);
                bool result = await StartAsync(playlistProvider, source);
                // The toast is shown only after the player has accepted the playlist.
                if (result)
                {
                    NotifyCreateMixStarted(artists);
                }

                return result;
            }
        }

        /// <summary>
        /// The play me async.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>
        /// The play me async.
        /// </returns>
        public async Task<bool> PlayMeAsync(RadioPlaySource source)
        {
            using (var token = this.ApplicationProgress.Begin("PlayMeAsync"))
            {
                // Ensure account is on portal
                if (!await this.Account.ToStateAsync(AccountStateRequirement.IsOnPortal))
                {
                    return false;
                }

                // User should always have a user ID by now, if not something's wrong.
                // Get started with a radio station playlist
                var seedCollection = new SeedCollection(new[] { Seed.FromUserId(this.Account.Id) });

                IPlaylistProvider playlistProvider = await this.PlaylistProviderFactory.BuildPlaylistProviderAsync(seedCollection, true, source);
                bool result = await this.StartAsync(playlistProvider, source);
                if (result)
                {
                    // StartAsync has already logged MixChosenToPlay for this provider. A
                    // successful personal mix therefore logs that event twice.
                    this.Analytics.LogRadioUsage(AnalyticsEventType.MixChosenToPlay, playlistProvider, source.ToString());
                }

                return result;
            }
        }

        /// <summary>
        /// Artwork comes from the first artist that has some, and only the first three artists are
        /// checked. For example, with artists A (no art), B (art) and C (art), B's artwork is used.
        /// If none of the three has artwork, the toast is sent with a null image.
        /// </summary>
        private void NotifyCreateMixStarted(IList<ICreateArtist> artists)
        {
            Uri uri = artists[0].Artwork;
            if (uri == null && artists.Count > 1)
            {
                uri = artists[1].Artwork;
                if (uri == null && artists.Count > 2)
                {
                    uri = artists[2].Artwork;
                }
            }

            string artistNames = string.Join(", ", artists.Select(x => x.Name));

            // The toast lists every artist name, joined with ", ", even when there are more than
            // three artists.
            ToastNotification.PlaylistChanged(artistNames, uri == null ? null : uri.OriginalString);
        }

        /// <summary>
        /// The start async.
        /// </summary>
        /// <param name="playlistProvider">The playlist provider.</param>
        /// <param name="source">The source.</param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        private async Task<bool> StartAsync(IPlaylistProvider playlistProvider, RadioPlaySource source)
        {
            // Usage is logged before the playlist is set, so the event is recorded even if
            // SetPlaylistAsync throws.
            this.Analytics.LogRadioUsage(AnalyticsEventType.MixChosenToPlay, playlistProvider, source.ToString());

            await this.Player.SetPlaylistAsync(playlistProvider, true);

            // Starting any mix ends the first-time-use state.
            if (this.FirstTimeUse.IsFirstTimeUse)
            {
                this.FirstTimeUse.DisableIsFirstTimeUse();
            }

            // The home page is told to scroll to the player once playback has been set up.
            this.Navigation.NavigateHome(TransitionConstants.ScrollToPlayer);

            // This method always returns true. A failure can only surface as an exception.
            return true;
        }
    }
}
