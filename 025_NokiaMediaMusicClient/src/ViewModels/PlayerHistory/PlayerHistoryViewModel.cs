/*
 * Backs a page that lists recently played radio mixes and recently played tracks. Mixes load
 * lazily: the first read of RecentRadioStations loads up to 20 stations on the thread pool, then
 * fills the collection on the UI thread. Tracks are polled. Navigating to the page arms a one-shot
 * timer, and each GetRecentTracks run refreshes the list on the UI thread and rearms the timer for
 * another second, until navigating away disposes it. Commands play, pin, or take a station
 * offline, or act on a tapped recent track.
 */
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Debugging;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.MusicClient.Models;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Media.MusicClient.Models.PlayHistory;
using Nokia.Media.MusicClient.Models.Radio.Data;
using Nokia.Media.MusicClient.Models.Radio.Enabled;
using Nokia.Media.MusicClient.Models.Radio.LiveTile;
using Nokia.Media.MusicClient.Models.Radio.Offline;
using Nokia.Media.MusicClient.Models.Radio.Recent;
using Nokia.Media.MusicClient.Translations;
using Nokia.Media.MusicClient.ViewModels.Player;
using Nokia.Media.MusicClient.ViewModels.Radio;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Types;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;

namespace Nokia.Media.MusicClient.ViewModels.PlayerHistory
{
    public sealed class PlayerHistoryViewModel : MusicViewModelBase
    {
        #region Fields

        /// <summary>
        /// Upper bound on how many stations RecentRadioStations asks LoadRecentRadioStations for.
        /// </summary>
        private const short MaxMixesHistoryLength = 20;

        #endregion
        #region Dependencies

        /// <summary>
        /// These dependencies are set by property injection after construction, so the constructor
        /// only wires commands to methods and never touches them.
        /// </summary>
        [Inject]
        public IRadioDataRepository DataRepository { get; set; }

        [Inject]
        public IInitiatePlaybackModel InitiatePlaybackModel { private get; set; }

        [Inject]
        public IMediaLibrary MediaLibrary { private get; set; }

        [Inject]
        public IOfflineRadio OfflineRadio { private get; set; }

        [Inject]
        public IPlayHistoryModel PlayHistory { get; set; }

        [Inject]
        public IRadioContextFactory RadioContextFactory { private get; set; }

        [Inject]
        public IRadioEnabled RadioEnabled { get; set; }

        [Inject]
        public IRadioTileModel RadioTileModel { private get; set; }

        [Inject]
        public IRecentRadioModel RecentRadioModel { get; set; }

        [Inject]
        public ISignInManager SignInManager { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// Both collections are readonly and never swapped for new instances, so bindings keep the
        /// same object and contents change only through ReplaceWith.
        /// </summary>
        private readonly OptimisedObservableCollection<RadioStationViewModelEntryDecorator> recentRadioStations = new OptimisedObservableCollection<RadioStationViewModelEntryDecorator>();

        private readonly OptimisedObservableCollection<IRecentTrack> recentTracks = new OptimisedObservableCollection<IRecentTrack>();

        /// <summary>
        /// Guards the lazy load in the RecentRadioStations getter. NavigatedToHook resets it, so
        /// the first read after each navigation reloads the stations.
        /// </summary>
        private bool recentPlayedMixesInitialised;

        /// <summary>
        /// Both busy flags start true so the page shows loading until the first result arrives.
        /// This class only ever sets them to false.
        /// </summary>
        private bool recentPlayedMixesCommandInProgess = true;

        private bool recentTracksCommandInProgess = true;

        /// <summary>
        /// Non-null only between NavigatedToHook and NavigatedFromHook; GetRecentTracks reads it to
        /// decide whether to keep polling.
        /// </summary>
        private System.Threading.Timer timer;

        #endregion

        #region Constructors

        public PlayerHistoryViewModel()
        {
            this.PlayRadioStationCommand = new DelegateCommand<RadioStationViewModelEntryDecorator>(this.OnPlayRadioStationCommand);

            this.PinToStartCommand = new DelegateCommand<RadioStationViewModelEntryDecorator>(this.OnPinToStartCommand);

            this.AddOfflineStationCommand = new DelegateCommand<RadioStationViewModelEntryDecorator>(OnAddOfflineStationCommand);

            this.RecentlyPlayedItemActionCommand =
                new DelegateCommand<IRecentTrack>(this.OnRecentlyPlayedButtonClicked);
        }

        #endregion

        #region Properties

        public ICommand AddOfflineStationCommand { get; private set; }

        public ICommand PinToStartCommand { get; private set; }

        public ICommand PlayRadioStationCommand { get; private set; }

        /// <summary>
        /// Raises PropertyChanged only on an actual change, so repeated sets of the same value
        /// cause no UI work.
        /// </summary>
        public bool RecentPlayedMixesCommandInProgess
        {
            get
            {
                return this.recentPlayedMixesCommandInProgess;
            }

            set
            {
                if (value != this.recentPlayedMixesCommandInProgess)
                {
                    this.recentPlayedMixesCommandInProgess = value;
                    this.RaisePropertyChanged("RecentPlayedMixesCommandInProgess");
                }
            }
        }

        public OptimisedObservableCollection<RadioStationViewModelEntryDecorator> RecentRadioStations
        {
            get
            {
                // The flag is set before dispatching, so reads made while the load is still
                // running do not start a second load. The getter returns at once, often with the
                // old or empty contents.
                if (!recentPlayedMixesInitialised)
                {
                    recentPlayedMixesInitialised = true;

                    this.ApplicationDispatcher.ThreadPoolDispatch(
                        delegate
                        {
                            var stations = RecentRadioModel.LoadRecentRadioStations(MaxMixesHistoryLength);

                            ApplicationDispatcher.UiDispatch(
                                delegate
                                {
                                    // Runs on the UI thread. Each loaded station is wrapped in a
                                    // decorator whose OfflineInstance is that same station, and
                                    // IsOffline is set from OfflineRadio.Exists on the wrapped
                                    // parent.
                                    this.recentRadioStations.ReplaceWith(stations.Select(x =>
                                    {
                                        var hist = new RadioStationViewModelEntryDecorator(this.ApplicationDispatcher, x)
                                        {
                                            OfflineInstance = x
                                        };

                                        hist.IsOffline = this.OfflineRadio.Exists(hist.Parent);

                                        return hist;
                                    }));

                                    this.RecentPlayedMixesCommandInProgess = false;
                                });
                        });
                }

                return this.recentRadioStations;
            }
        }

        public OptimisedObservableCollection<IRecentTrack> RecentTracks
        {
            get
            {
                return this.recentTracks;
            }
        }

        public bool RecentTracksCommandInProgess
        {
            get
            {
                return this.recentTracksCommandInProgess;
            }
            set
            {
                if (value != this.recentTracksCommandInProgess)
                {
                    this.recentTracksCommandInProgess = value;
                    this.RaisePropertyChanged("RecentTracksCommandInProgess");
                }
            }
        }

        public ICommand RecentlyPlayedItemActionCommand { get; private set; }

        #endregion

        protected override void NavigatedFromHook()
        {
            // Disposing and nulling the field stops the polling loop, because GetRecentTracks only
            // rearms a non-null timer.
            if (this.timer != null)
            {
                this.timer.Dispose();
                this.timer = null;
            }
        }

        protected override void NavigatedToHook()
        {
            this.recentPlayedMixesInitialised = false;

            // A timer created with only a callback does not fire. Change(1000, 0) makes it fire
            // once after 1000 ms, and a period of 0 means no automatic repeat.
            this.timer = new Timer(GetRecentTracks);
            this.timer.Change(1000, 0);
        }

        private static bool IsEmptyPlayList(IList<IRecentTrack> recentlyPlayedTracks)
        {
            return recentlyPlayedTracks.Count == 0;
        }

        private void GetRecentTracks(object state)
        {
            // Called on a timer thread, or on the UI thread with null state after a track is
            // removed. Only the collection update is marshalled to the UI thread.
            var recentlyPlayedTracks = this.PlayHistory.FetchDistinctRecentlyPlayedTracks();

            ApplicationDispatcher.UiDispatch(
                delegate
                {
                    this.RecentTracksCommandInProgess = false;

                    // The list is replaced only when the fetched tracks differ element by element
                    // under RecentTrackGUIEqualityComparer, so once-a-second polling does not
                    // redraw an unchanged list.
                    if (!recentTracks.SequenceEqual(recentlyPlayedTracks, new RecentTrackGUIEqualityComparer()))
                    {
                        recentTracks.ReplaceWith(recentlyPlayedTracks);
                    }
                });

            // The field is copied first because NavigatedFromHook may null or dispose it
            // concurrently. A timer disposed between the check and Change throws
            // ObjectDisposedException, which simply ends the loop. A call from the click handler
            // also pushes the next poll back to one second.
            var currentTimer = this.timer;
            if (currentTimer != null)
            {
                try
                {
                    currentTimer.Change(1000, 0);
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// async void, so an exception from AddStation is not returned to the command. Only a true
        /// result marks the entry offline and opens the offline radio page; false leaves everything
        /// unchanged.
        /// </summary>
        private async void OnAddOfflineStationCommand(RadioStationViewModelEntryDecorator entry)
        {
            if (await this.OfflineRadio.AddStation(entry.Parent))
            {
                entry.IsOffline = true;
                this.Navigation.NavigateTo("/Pages/Radio/RadioOffline.xaml");
            }
        }

        private void OnPinToStartCommand(RadioStationViewModelEntryDecorator radioStation)
        {
            this.RadioTileModel.Pin(radioStation.Parent);
        }

        /// <summary>
        /// A null parameter throws here rather than reaching InitiatePlaybackModel.
        /// </summary>
        private void OnPlayRadioStationCommand(RadioStationViewModelEntryDecorator radioStation)
        {
            if (radioStation == null)
            {
                throw new ArgumentNullException("radioStation");
            }

            this.InitiatePlaybackModel.Play(radioStation.Parent, HistorySettings.RecordAccurately);
        }

        private void OnRecentlyPlayedButtonClicked(IRecentTrack recentTrack)
        {
            // Radio tracks are not looked up locally. They open the store product page with the
            // entity id, name and Track product type as query parameters.
            if (recentTrack.IsRadioTrack)
            {
                this.Navigation.NavigateTo(
                    "/Pages/Store/StoreProductDrilldown.xaml?productId={0}&productName={1}&productType={2}",
                    new object[] { recentTrack.EntityId, recentTrack.Name, Nokia.Service.Media.Types.Store.ProductType.Track });
                return;
            }

            // find track in mylibrary here to provide immediate, but less powerful playback experience
            if (this.MediaLibrary.Songs != null)
            {
                // Matches on name alone, so a different song with the same title but another
                // artist is picked if it comes first.
                ISong song = this.MediaLibrary.Songs.FirstOrDefault(s => s.Name == recentTrack.Name);

                if (song != null)
                {
                    // Plays the matched song on its own, passing its id and album id, then opens
                    // the player page.
                    this.InitiatePlaybackModel.PlayLocalMedia(
                        LocalMediaPlaybackType.StandaloneSong, song.Id, false, 0, song.Album.Id);
                    this.Navigation.NavigateTo("/Pages/Player/Player.xaml");
                }
                else
                {
                    // remove track from recently played list

                    this.PlayHistory.Remove(recentTrack.ArtistName, recentTrack.Name);

                    // also remove user event
                    RemoveUserEventForRecentTrack(recentTrack);

                    // Pluck the update out of the database and fill the list.
                    GetRecentTracks(null);

                    // The message is shown after the history row and user event are removed and
                    // the list is refetched.
                    MessageBox.BeginShow(Resource.RecentlyPlayedTrackDeletedMessageTitle, Resource.RecentlyPlayedTrackDeletedMessageBody, new[] { Resource.MessageBoxOkButton }, 0, null, null);
                }
            }
            else
            {
                RadioDebug.WriteText("MediaLibrary.Songs collection is null. Something really wrong with the setup of MediaLibrary");
            }
        }

        private void RemoveUserEventForRecentTrack(IRecentTrack track)
        {
            // The user event is identified only by track name and a single performer carrying the
            // artist name; no id is set.
            UserEvent userEvent = new UserEvent
                                      {
                                          Target = UserEventTarget.Track,
                                          Product = new Product
                                              {
                                                  Name = track.Name,
                                                  Performers = new[] { new Nokia.Music.Types.Artist() { Name = track.ArtistName } }
                                              }
                                      };

            this.PlayHistory.Remove(userEvent);
        }
    }
}
