/*
 * Loads an artist's details, recent collections and top songs for display, raising property-change
 * notifications as each value is set. Load lets only one caller through at a time using a one-slot
 * semaphore. It first replaces the current state with placeholders built from the requested id and
 * name, then requests a premium artist view from the music client. On success it stores the
 * details and keeps at most three albums and three tracks, each list wrapped with the ids the
 * librarian reports.
 */
using GarvaTo.Features.Cloud;
using GarvaTo.Features.Library;
using GarvaTo.Features.Utilities;
using Nokia.Music.Private.Views;
using Nokia.Music.Types;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music;

namespace GarvaTo.Features
{
    public class ArtistInformation : NotifyPropertyChangedBase, IArtistInformation
    {
        private const int TopCount = 3;

        private readonly IMusicClient _musicClient;
        private readonly IOnDemandConfiguration _ondemandConfiguration;
        private readonly ILibrarian _librarian;

        private Artist _artistDetails;
        private List<ProductWrapper> _artistAlbums;
        private List<ProductWrapper> _artistTracks;

        /// <summary>
        /// With a count of one, only a single Load runs at a time; a second call waits until the
        /// first releases, so the resets and fills of two loads never interleave.
        /// </summary>
        private SemaphoreSlim _loadingSemephore = new SemaphoreSlim(1);

        public ArtistInformation(
            IMusicClient musicClient,
            IOnDemandConfiguration onDemandConfiguration,
            ILibrarian librarian,
            IDispatcher dispatcher)
            : base(dispatcher)
        {
            _musicClient = musicClient;
            _ondemandConfiguration = onDemandConfiguration;
            _librarian = librarian;
            _artistAlbums = new List<ProductWrapper>();
        }

        public Artist ArtistDetails
        {
            get { return _artistDetails; }
            set
            {
                _artistDetails = value;
                OnPropertyChanged();
            }
        }

        public List<ProductWrapper> Albums
        {
            get { return _artistAlbums; }
            set { SetProperty(ref _artistAlbums, value); }
        }

        public List<ProductWrapper> Tracks
        {
            get { return _artistTracks; }
            set { SetProperty(ref _artistTracks, value); }
        }

        public async Task<bool> Load(string artistId, string artistName)
        {
            try
            {
                // Stays 0 when the id is not a plain integer, for example "ab-12", and the view is
                // then requested with Id 0 plus the artist name.
                var idInt = 0;

                //Ids can contain - and Alpha, so make sure to check we can convert it in the tryparse incase we're dealing with alphanumerics
                int.TryParse(artistId, out idInt);

                // The wait sits inside the try, so the finally releases the slot whether the load
                // returns or throws.
                await _loadingSemephore.WaitAsync();

                ResetDetails(artistId, artistName);

                return await LoadArtistDetailsWithExtraInfo(idInt, artistName);
            }
            finally
            {
                _loadingSemephore.Release();
            }
        }

        private async Task<bool> LoadArtistDetailsWithExtraInfo(int idInt, string artistName)
        {
            var view = new PremiumArtistView()
            {
                Id = idInt,
                Name = artistName
            };
            var response = await _musicClient.GetViewAsync(view);

            if (response.Succeeded && response.Result != null)
            {
                ArtistDetails = response.Result.ArtistDetails;
                // If the response has no collections, the null-conditional chain yields null, so
                // Albums becomes null rather than the empty list set by the reset.
                Albums = response.Result.RecentCollections?.Take(TopCount).ToList().Wrap(null, Dispatch, _librarian.FetchAlbumIds()) ;
                Tracks = response.Result.TopSongs?.Take(TopCount).ToList().Wrap(null, Dispatch, _librarian.FetchSongIds()) ;

                return true;
            }

            // On failure the placeholders from ResetDetails stay in place.
            return false;
        }

        private void ResetDetails(string artistId, string artistName)
        {
            ArtistDetails = new Artist
            {
                Id = artistId,
                Name = artistName,
            };
            Albums = new List<ProductWrapper>();
            Tracks = new List<ProductWrapper>();
        }
    }
}
