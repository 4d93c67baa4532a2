/*
 * Fills a share data request from whatever the player is currently playing.
 * ConfigureShareRequestAsync fails the request when there is no playlist provider. Otherwise it
 * tries three options in order: a sharing link built from the provider's seeds, plain text about
 * the track, or a web store product URI for the track's store id. Whichever content is chosen is
 * also logged to analytics as ShareSourceChosen.
 */
namespace Nokia.Entertainment.Music.Client.Models.Sharing
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Nokia.Entertainment.Music.Client.Models.MyMusic;
    using Nokia.Entertainment.Music.Client.Strings;
    using Nokia.Entertainment.Music.Client.Models.Analytics;
    using Nokia.Entertainment.Music.Client.Models.Environment.Xml;
    using Nokia.Entertainment.Music.Client.Models.Player;
    using Nokia.Music.Features.Player;
    using IPlayer = Nokia.Entertainment.Music.Client.Models.Player.IPlayer;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Features.Sharing;
    using Nokia.Music.Private;
    using Nokia.Music.Private.Types;
using Nokia.Music.Types;

    /// <summary>
    /// Model to produce text to be shared via the <see cref="IDataRequest"/>.
    /// </summary>
    sealed class SharingModel : ISharing
    {
        /// <summary>
        /// Null until MusicClientFactory is injected, and the seed-based link step depends on it.
        /// </summary>
        ISharingLinkModel _sharingLinkModel;

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        [Inject]
        public IPlayer Player { private get; set; }

        [Inject]
        public IUserId UserId { private get; set; }

        [Inject]
        public IMusicClientFactory MusicClientFactory
        {
            // Write-only: the factory is used once, at injection, to create a client that is
            // wrapped in a new SharingLinkModel. The factory itself is not kept.
            set
            {
                _sharingLinkModel = new SharingLinkModel(value.Create());
            }
        }

        [Inject]
        public IWebStoreUriSettings WebStoreUriSettings { private get; set; }

        [Inject]
        public ICulture Culture { private get; set; }

        /// <summary>
        /// Configures a data request to include sharing content.
        /// </summary>
        public async Task ConfigureShareRequestAsync(IDataRequest request)
        {
            var currentPlaylistProvider = this.Player.CurrentPlaylistProvider;

            if (currentPlaylistProvider == null)
            {
                request.FailWithDisplayText(Translation.SharingNotListeningErrorMessage);
                return;
            }

            var currentPlaylistItem = this.Player.CurrentPlaylistItem;
            // All three stay null when there is no current item. string.Format then renders the
            // null title and artist as empty text.
            string id = null;
            string title = null;
            string artist = null;

            if (currentPlaylistItem != null)
            {
                title = currentPlaylistItem.Name;
                artist = currentPlaylistItem.ArtistName;
            }

            // Only include id for catalog items of known type
            if (currentPlaylistItem != null && !(currentPlaylistItem is ObservableMyMusicLocalPlaylistItem))
            {
                // Local playlist items keep a null id, which later sends them to the plain-text
                // branch.
                id = currentPlaylistItem.StoreId;
            }

            request.Title = string.Format(Translation.SharingTitle, title);
            request.Description = Translation.SharingDescription;

            // The queue, and providers whose Seeds is null, skip the link step entirely. If the
            // link call returns null, control falls through to the text or product-URI branches
            // below.
            if (!(currentPlaylistProvider is MyMusicQueue)
                && currentPlaylistProvider.Seeds != null)
            {
                var seeds = currentPlaylistProvider.Seeds;

                // Fall back to using current user id if the queue has no seeds
                if (!seeds.Any())
                    seeds = new SeedCollection(Seed.FromUserId(UserId.Id));

                // The fallback seed collection is local, so the provider's own Seeds are left
                // unchanged. Only the link's query string is logged, not the full URI.
                var sharingLink = await _sharingLinkModel.GetSharingLinkUrlAsync(UserId.Id, seeds, id);

                if (sharingLink != null)
                {
                    request.SetUri(sharingLink);
                    this.MusicAnalytics.LogAction(AnalyticsEventType.ShareSourceChosen, sharingLink.Query);
                    return;
                }
            }

            // Reached when no link was produced. A queue or a missing id produces
            // SharingImListeningTo text with the title and artist; any other case shares the store
            // id as a product page.
            if (currentPlaylistProvider is MyMusicQueue || string.IsNullOrEmpty(id))
            {
                string text = string.Format(Translation.SharingImListeningTo, title, artist);
                request.SetText(text);
                this.MusicAnalytics.LogAction(AnalyticsEventType.ShareSourceChosen, text);
            }
            else
            {
                // Territory, language and id fill arguments 0, 1 and 2 of ProductDetailUri. The
                // result must be absolute, or the Uri constructor throws.
                string uri = string.Format(WebStoreUriSettings.ProductDetailUri, Culture.Territory, Culture.Language, id);

                request.SetUri(new Uri(uri, UriKind.Absolute));
                this.MusicAnalytics.LogAction(AnalyticsEventType.ShareSourceChosen, id);
            }
        }
    }
}
