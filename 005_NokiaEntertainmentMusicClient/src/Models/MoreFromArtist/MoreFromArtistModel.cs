/*
 * Loads an artist's page data through the injected music client and republishes it as
 * change-notifying properties for binding. GetArtistDetailsAsync drives the flow. Clear first
 * resets every property to its empty default. LoadViewAsync then returns a cached or freshly
 * fetched ArtistsView, and that view is split into details, images, biography and information
 * flags. Lookups are cached per instance, by numeric id when the id parses and otherwise by name,
 * and only successful non-null responses are stored. ArtistChanged is raised once by Clear and
 * once more when loading ends, so listeners see both the reset and the loaded state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Nokia.Music;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Private.Views;
using Nokia.Music.Types;
using ArtistsView = Nokia.Music.Private.Views.ArtistsView;

namespace Nokia.Entertainment.Music.Client.Models.MoreFromArtist
{
    internal sealed class MoreFromArtistModel : NotifyPropertyChangedBase, IMoreFromArtist
    {
        /// <summary>
        /// Caps per source in GetImages. With 7 panorama and 2 full images the combined list holds
        /// 5 + 2 = 7 Uris, and it never holds more than 10.
        /// </summary>
        const int MaxPanoImages = 5;
        const int MaxFullImages = 5;

        /// <summary>
        /// Separate caches keyed by parsed numeric id and by name. LoadViewAsync consults only one
        /// of them per call, depending on whether the id parsed, and entries are never removed.
        /// </summary>
        private readonly Dictionary<int, ArtistsView> _cacheById;
        private readonly Dictionary<string, ArtistsView> _cacheByName;

        private Artist _artistData;
        private bool _createRadioEnabled;
        private IList<Uri> _images;
        private string _biography;
        private IList<Uri> _galleryButtonImages;
        private bool _hasImages;
        private bool _hasBiography;
        /// <summary>
        /// These start true, and Clear resets them to true, so the low-information state shows only
        /// after a load has lowered them.
        /// </summary>
        private bool _hasAnyInformation = true;
        private bool _hasAdditionalInformation = true;
        private string _artistPagePlayNotMuchInfoMessage;

        public MoreFromArtistModel(IDispatcher dispatcher) : base(dispatcher)
        {
            _cacheById = new Dictionary<int, ArtistsView>();
            _cacheByName = new Dictionary<string, ArtistsView>();

            // Created once and then refilled in place with ReplaceWith and Clear, so bindings to
            // this collection stay attached across artists.
            this.PanoramaArtistImages = new OptimisedObservableCollection<Uri>();
        }

        [Inject]
        public IMusicClient MusicClient { private get; set; }

        public event Action ArtistChanged;

        public Artist ArtistDetails
        {
            get { return _artistData; }
            private set { SetProperty(ref _artistData, value); }
        }

        public string Biography
        {
            get { return _biography; }
            private set { SetProperty(ref _biography, value); }
        }

        public IList<Uri> ArtistImages
        {
            get { return _images; }
            private set { SetProperty(ref _images, value); }
        }

        public IList<Uri> GalleryButtonImages
        {
            get { return _galleryButtonImages; }
            private set { SetProperty(ref _galleryButtonImages, value); }
        }

        public bool CreateRadioEnabled
        {
            get { return _createRadioEnabled; }
            private set { SetProperty(ref _createRadioEnabled, value); }
        }

        public bool HasImages
        {
            get { return _hasImages; }
            private set { SetProperty(ref _hasImages, value); }
        }

        public bool HasAdditionalInformation
        {
            get { return _hasAdditionalInformation; }
            private set { SetProperty(ref _hasAdditionalInformation, value); }
        }

        public bool HasAnyInformation
        {
            get { return _hasAnyInformation; }
            private set { SetProperty(ref _hasAnyInformation, value); }
        }

        public bool HasBiography
        {
            get { return _hasBiography; }
            private set { SetProperty(ref _hasBiography, value); }
        }

        public string ArtistPagePlayNotMuchInfoMessage
        {
            get { return _artistPagePlayNotMuchInfoMessage; }
            private set { SetProperty(ref _artistPagePlayNotMuchInfoMessage, value); }
        }

        public OptimisedObservableCollection<Uri> PanoramaArtistImages { get; private set; }

        /// <summary>
        /// Resets state, loads the view and derives all page properties from it. Returns the view,
        /// or null when neither id nor name is usable or the request yields no result; in that case
        /// the properties keep their cleared values.
        /// </summary>
        async public Task<ArtistsView> GetArtistDetailsAsync(string artistId, string artistName)
        {
            Clear();

            ArtistsView responseView = await LoadViewAsync(artistId, artistName);

            if (responseView != null)
            {
                // Details without an Id are treated as absent, which leaves ArtistDetails null and
                // marks the page as having no information below.
                if (responseView.ArtistDetails != null && responseView.ArtistDetails.Id != null)
                {
                    ArtistDetails = responseView.ArtistDetails;
                }
                CreateRadioEnabled = responseView.IsCreateRadioEnabled;

                // Called twice to get two independent lists, so the gallery list can be replaced
                // below without altering ArtistImages.
                ArtistImages = GetImages();
                GalleryButtonImages = GetImages();
                HasImages = ArtistImages.Any();
                // A missing artist counts as having a biography, so the empty-biography state
                // shows only for a known artist whose biography text is empty.
                HasBiography = ArtistDetails == null || !string.IsNullOrEmpty(ArtistDetails.Biography);

                if (ArtistDetails != null && HasBiography)
                {
                    // The biography arrives HTML-encoded, and decoding turns entities such as
                    // &amp; back into plain characters.
                    Biography = WebUtility.HtmlDecode(ArtistDetails.Biography);
                }

                if (ArtistDetails == null)
                {
                    HasAnyInformation = false;
                }
                else
                {
                    // The flag stays true unless every section is empty. It is only ever lowered
                    // here and is raised again by Clear.
                    if (!responseView.Tweets.Any() &&
                        !responseView.Gigs.Any() &&
                        !responseView.SimilarArtists.Any() &&
                        !responseView.Mixes.Any() &&
                        !responseView.TopSongs.Any() &&
                        !responseView.TopAlbums.Any())
                    {
                        ArtistPagePlayNotMuchInfoMessage = string.Format(Entertainment.Music.Client.Strings.Translation.ArtistPagePlayNotMuchInfoMessage, ArtistDetails.Name);
                        HasAdditionalInformation = false;
                    }
                }

                if (responseView.ArtistDetails != null)
                {
                    // Reads from the response rather than ArtistDetails, so the panorama is filled
                    // even when the details were rejected for a null Id.
                    PanoramaArtistImages.ReplaceWith(responseView.ArtistDetails.PanoramaImageUriList);

                    // A single image is doubled: one panorama image and no full images gives a
                    // gallery list of two identical Uris. ArtistImages then also holds exactly
                    // that one Uri, because both lists are built from the same details.
                    if (GalleryButtonImages.Count == 1)
                    {
                        var galleryButtonImageList = new List<Uri> {ArtistImages[0], ArtistImages[0]};
                        GalleryButtonImages.ReplaceWith(galleryButtonImageList);
                    }
                }
            }

            if (ArtistChanged != null)
            {
                ArtistChanged();
            }

            return responseView;
        }

        /// <summary>
        /// Concatenates up to MaxPanoImages panorama Uris followed by up to MaxFullImages full-size
        /// Uris, in source order. Returns an empty list when no artist is set or when both source
        /// lists are null or empty.
        /// </summary>
        private IList<Uri> GetImages()
        {
            var imagesList = new List<Uri>();

            if (this.ArtistDetails == null)
            {
                return imagesList;
            }

            var imagesUriList = this.ArtistDetails.PanoramaImageUriList;
            if (imagesUriList != null && imagesUriList.Any())
            {
                imagesList.AddRange(imagesUriList.Take(MaxPanoImages));
            }

            var fullImageUriList = this.ArtistDetails.FullImageUriList;
            if (fullImageUriList != null && fullImageUriList.Any())
            {
                imagesList.AddRange(fullImageUriList.Take(MaxFullImages));
            }

            return imagesList;
        }

        /// <summary>
        /// Returns a cached view when possible, else fetches one and caches it under the key used
        /// for lookup. A parsed id takes precedence over the name, and an id that fails to parse
        /// falls back to the name.
        /// </summary>
        private async Task<ArtistsView> LoadViewAsync(string idString, string name)
        {
            int id;
            int? artistId = null;

            if (int.TryParse(idString, out id))
            {
                artistId = id;
            }

            // Check cache
            if (artistId == null && string.IsNullOrEmpty(name))
            {
                // There is nothing to look up by, so no request is made.
                return null;
            }

            if (artistId != null)
            {
                if (_cacheById.ContainsKey(artistId.Value))
                {
                    return _cacheById[artistId.Value];
                }
            }
            else if (!string.IsNullOrWhiteSpace(name) && _cacheByName.ContainsKey(name))
            {
                return _cacheByName[name];
            }

            // The name is sent along even when an id is present, and the id is set only when it
            // parsed.
            var artistsView = new ArtistsView {Name = name};

            if (artistId != null)
                artistsView.Id = artistId.Value;

            var response = await MusicClient.GetViewAsync(artistsView);

            // Failed or empty responses are not cached, so the next call for the same artist
            // retries. A whitespace-only name with no id reaches the request but is never cached.
            if (response.Succeeded && response.Result != null)
            {
                if (artistId != null)
                {
                    _cacheById[artistId.Value] = response.Result;
                }
                else if (!string.IsNullOrWhiteSpace(name))
                {
                    _cacheByName[name] = response.Result;
                }
            }

            // This may be null when the request failed.
            return response.Result;
        }

        /// <summary>
        /// Clears the lists in place rather than replacing them, and raises ArtistChanged so
        /// listeners see the reset.
        /// </summary>
        public void Clear()
        {
            this.ArtistDetails = null;
            this.PanoramaArtistImages.Clear();
            this.Biography = null;
            this.HasImages = false;
            this.CreateRadioEnabled = false;
            this.HasAnyInformation = true;
            this.HasAdditionalInformation = true;
            this.HasBiography = true;

            if (this.ArtistImages != null)
            {
                this.ArtistImages.Clear();
            }

            if (this.GalleryButtonImages != null)
            {
                this.GalleryButtonImages.Clear();
            }

            if (this.ArtistChanged != null)
            {
                this.ArtistChanged();
            }
        }
    }
}
