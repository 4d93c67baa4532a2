/*
 * Loads and shows the gigs for one artist, who is identified either by an id or by a name.
 * Initialise cleans up the incoming id and name, resets the list state, starts the data load and
 * then fetches a background image. CreateApiCommand queries gigs for a coordinate. It searches by
 * id when one is set and by name otherwise. If the location-filtered query returns an empty list,
 * it tries again without the filter. ArtistId, ArtistName and the filter flag set by Initialise
 * are read by these queries, so Initialise has to run before them.
 */
namespace Nokia.Media.MusicClient.ViewModels.GigFinder
{
    using System.Runtime.CompilerServices;
    using Nokia.Graphics;
    using Nokia.Media.MusicClient.Models.Artist;
    using Nokia.Music;
    using Nokia.Music.Private.Types.Gigs;
    using Nokia.Utilities.Phone.Location;
    using System;
    using System.Threading.Tasks;
    using Nokia.Media.AudioAgent.Core.Models.Caching;

    /// <summary>
    /// Gig finder gig list artist drill down view model.
    /// This view model is used to display gigs by artist.
    /// </summary>
    public sealed class GigFinderArtistDrilldownViewModel : GigFinderListViewModelBase
    {
        /// <summary>
        /// Passed to GetArtistImageAsync as its cache age argument.
        /// </summary>
        private const int CacheAgeDays = 30;
        private string _artistId;
        private string _artistName;
        private string _backgroundImage;
        /// <summary>
        /// Set by Initialise and used only for the first gig query, because the fallback query
        /// always passes false.
        /// </summary>
        private bool _filterByLocation;

        public GigFinderArtistDrilldownViewModel()
        {
            this.ShowGigsWhenLocationOff = true;
        }

        [Inject]
        public IArtistToImage ArtistToImage { get; set; }

        /// <summary>
        /// Gets Id of the artist that is being drilled down into.
        /// </summary>
        public string ArtistId
        {
            get { return this._artistId; }

            private set
            {
                // A change is raised only when the value actually differs, so assigning the same
                // id again sends no notification.
                if (value != this._artistId)
                {
                    this._artistId = value;
                    this.RaisePropertyChanged("ArtistId");
                }
            }
        }

        /// <summary>
        /// Gets name of the artist that is being drilled down into.
        /// </summary>
        public string ArtistName
        {
            get { return this._artistName; }

            private set
            {
                if (value != this._artistName)
                {
                    this._artistName = value;
                    this.RaisePropertyChanged("ArtistName");
                }
            }
        }

        /// <summary>
        /// Gets or sets a string containing the artist background image.
        /// </summary>
        public string BackgroundImage
        {
            get
            {
                return this._backgroundImage;
            }

            set
            {
                if (this._backgroundImage != value)
                {
                    this._backgroundImage = value;
                    this.RaisePropertyChanged("BackgroundImage");
                }
            }
        }

        public async Task Initialise(string artistId, string artistName, bool filterByLocation)
        {
            this.ArtistId = artistId;
            this.ArtistName = artistName;

            this._filterByLocation = filterByLocation;

            // An id written in brackets is treated as a name. For example, "[Foo]" becomes the
            // name "Foo" with a null id. TrimStart and TrimEnd remove every leading and trailing
            // bracket, so "[[Foo]]" also gives "Foo".
            if (this.ArtistId != null && this.ArtistId.StartsWith("["))
            {
                this.ArtistName = this.ArtistId.TrimStart('[');
                this.ArtistName = this.ArtistName.TrimEnd(']');
                this.ArtistId = null;
            }
            else if (this.ArtistId == "null")
            {
                // The literal text "null" stands for no id. Without a name there is nothing left
                // to search by, so the view reports an error and returns before any load starts.
                this.ArtistId = null;

                if (string.IsNullOrEmpty(this.ArtistName))
                {
                    this.UnexpectedErrorGoBack("GFAD_001");
                    return;
                }
            }
            else if (string.IsNullOrWhiteSpace(this.ArtistName) && !string.IsNullOrWhiteSpace(this.ArtistId))
            {
                // This runs only for a real id that came without a name. If the lookup fails, the
                // name passed in is kept.
                this.ArtistName = await this.GetArtistNameByIdAsync(this.ArtistId, this.ArtistName);
            }

            // Clears any image from an earlier call before the new load begins.
            this.BackgroundImage = null;

            this.ResetState();

            await this.BeginLoadDataAsync();
            // Runs only after the gig load finishes. The id may be null here, in which case only
            // the name is available for the image lookup.
            this.BackgroundImage = await this.ArtistToImage.GetArtistImageAsync(this.ArtistId, this.ArtistName, Nokia.Media.AudioAgent.Core.Models.Caching.ArtistImageCacheItem.ImageDimensions.ZPlus1, CacheAgeDays, true);
        }

        private async Task<string> GetArtistNameByIdAsync(string artistId, string originalArtistId)
        {
            var musicApi = this.MusicApiFactory.Create();
            var getArtistResponse = await musicApi.GetArtistAsync(artistId);

            // Falls back unless the call succeeded and returned an artist.
            if (getArtistResponse.Succeeded && getArtistResponse.Result != null)
            {
                return getArtistResponse.Result.Name;
            }
            else
            {
                return originalArtistId;
            }
        }

        protected override async Task CreateApiCommand(ICoordinate coordinate)
        {
            var musicApi = this.MusicApiFactory.Create();

            var response = await this.GetGigs(musicApi, coordinate, this._filterByLocation);

            // Retries only when the first query gave an empty list. A null response or a null
            // result skips the retry. When the first query already used false, the retry repeats
            // the same query.
            if (response != null &&
                response.Result != null &&
                response.Result.Count == 0)
            {
                response = await this.GetGigs(musicApi, coordinate, false);
            }

            // A null response gets no completion call, so nothing is reported to the list.
            if (response != null)
            {
                this.OnGigsCommandCompleted(response);
            }
        }

        private async Task<ListResponse<Gig>> GetGigs(IMusicClient musicApi, 
            ICoordinate coordinate,
            bool filterByLocation)
        {
            // The id takes priority over the name. Once Initialise has cleared the id, queries go
            // by name instead.
            if (!string.IsNullOrWhiteSpace(this.ArtistId))
            {
                return await musicApi
                    .GetGigsByArtistAsync(
                        coordinate.Latitude,
                        coordinate.Longitude,
                        this.ArtistId,
                        100,
                        filterByLocation,
                        null, 
                        null);
            }
            else
            {
                return await musicApi
                    .GetGigsByArtistNameAsync(
                        coordinate.Latitude,
                        coordinate.Longitude,
                        this.ArtistName,
                        100,
                        filterByLocation,
                        null, 
                        null);
            }
        }
    }
}
