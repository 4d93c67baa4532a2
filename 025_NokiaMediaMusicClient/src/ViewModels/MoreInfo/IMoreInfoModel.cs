/*
 * Contract for an artist information view model that covers mixes, one tweet, images, thumbnails,
 * the biography and a gig. It exposes commands for navigating to each of these and flags for
 * command progress and for empty results. Initialise takes the artist id and name, Update returns
 * a task of Response<ArtistsView>, and Clear takes no arguments.
 */
using Nokia.Media.MusicClient.Models.Radio.Offline;
using Nokia.Media.MusicClient.ViewModels.Radio;
using Nokia.Media.MusicClient.ViewModels.Store;
using Nokia.Music;
using Nokia.Music.Private.Types.Gigs;
using Nokia.Music.Private.Views;
using Nokia.Music.Types;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Nokia.Media.MusicClient.ViewModels.MoreInfo
{
    public interface IMoreInfoModel
    {
        /// <summary>
        /// Declared directly, because the interface does not extend INotifyPropertyChanged.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;

        #region Mix Related Members
        bool ArtistDetailsNoResults { get; }

        RadioDrilldownViewModelEntry ArtistMix { get; }

        ICommand PinToStartCommand { get; }

        ICommand RefreshOfflineStationCommand { get; }

        IEnumerable<RadioDrilldownViewModelEntry> Mixes { get; }

        bool MixesNoResults { get; }

        IOfflineRadio OfflineRadio { get; set; }

        /// <summary>
        /// Play and pin return void, while adding an offline station is the one asynchronous mix
        /// operation.
        /// </summary>
        void OnPlayRadioStationCommand(RadioDrilldownViewModelEntry radioStationEntry);

        Task OnAddOfflineStationCommand(RadioDrilldownViewModelEntry entry);

        void OnPinToStartCommand(RadioDrilldownViewModelEntry radioStationEntry);
        #endregion

        #region Tweet Related Members
        ArtistTweetsListViewEntry ArtistTweet { get; }
        #endregion
        

        #region InfoHub Members
        /// <summary>
        /// Three separate flags track command state: in progress, succeeded and completed.
        /// </summary>
        bool CommandInProgress { get; }

        bool CommandSucceeded { get; }
        
        bool CommandCompleted { get; }

        string ArtistId { get; }

        string ArtistName { get; }
        
        bool HasTweet { get; }

        IList<System.Uri> Images { get; set; }

        /// <summary>
        /// Thumbnails are keyed by string, while Images is a plain list; both are settable.
        /// </summary>
        IDictionary<string, System.Uri> Thumbnails { get; set; }
        
        Gig Gig { get; }
        
        bool NoResults { get; }
        
        string Biography { get; }

        ICommand ArtistTweetsListNavigateCommand { get; }
        
        ICommand GigDrilldownCommand { get; }
        
        ICommand BiographyNavigateCommand { get; }
        
        ICommand ImageGalleryNavigateCommand { get; }
        
        ICommand ArtistGigListNavigateCommand { get; }
        

        void Clear();

        void Initialise(string artistId, string artistName);

        Task<Response<ArtistsView>> Update();
        #endregion
    }
}
